/*
 * Computes the path leading from one absolute path to another by turning both into Uris, calling
 * MakeRelativeUri, and converting the result back to path form.
 */
using System;
using System.IO;

namespace Sytazo.EasiPlugins.ExtensionService.Utils
{
    internal static class PathExtensions
    {
        public static string MakeRelativePath(this string fromPath, string toPath)
        {
            if (string.IsNullOrEmpty(fromPath))
            {
                throw new ArgumentException($"“{nameof(fromPath)}”不能为 null 或空。", nameof(fromPath));
            }


            if (string.IsNullOrEmpty(toPath))
            {
                throw new ArgumentException($"“{nameof(toPath)}”不能为 null 或空。", nameof(toPath));
            }


            // Identical paths, compared without regard to case, give an empty string before any
            // Uri is built.
            if (fromPath.Equals(toPath, StringComparison.OrdinalIgnoreCase))
            {
                return "";
            }

            // Both inputs must be absolute; a relative string makes the Uri constructor throw
            // UriFormatException.
            Uri fromUri = new Uri(fromPath);
            Uri toUri = new Uri(toPath);

            // Paths with different schemes, such as a file path and an http address, cannot be
            // related, so the target is returned unchanged.
            if (fromUri.Scheme != toUri.Scheme)
            {
                return toPath;
            }


            if (fromUri.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase) &&
                !fromPath.EndsWith("/", StringComparison.OrdinalIgnoreCase) &&
                !fromPath.EndsWith("\\", StringComparison.OrdinalIgnoreCase))
            {
                // 需要原路径末尾有分隔符（不然 MakeRelativeUri 会错误地识别一级相对目录）
                fromUri = new Uri(fromPath + Path.DirectorySeparatorChar);
            }

            // Example: from C:\a\b to C:\a\b\c d.txt, MakeRelativeUri yields c%20d.txt, which
            // unescaping turns into c d.txt.
            string relativePath = Uri.UnescapeDataString(
                fromUri.MakeRelativeUri(toUri).ToString()
            );

            if (toUri.Scheme.Equals("file", StringComparison.InvariantCultureIgnoreCase))
            {
                // Uris use forward slashes, so for file targets ../x becomes ..\x on Windows.
                relativePath = relativePath.Replace(Path.AltDirectorySeparatorChar, Path.DirectorySeparatorChar);
            }

            return relativePath;
        }
    }
}
