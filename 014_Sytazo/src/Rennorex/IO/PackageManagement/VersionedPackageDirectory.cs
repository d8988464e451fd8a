/*
 * Keeps each package version in its own folder under RootDirectory, with a current link selecting
 * the active one. CopyAsCurrent copies a source tree into the version folder and then repoints
 * current with PackageDirectory.Link. It refuses only when that version folder already exists and
 * is current's target.
 */
using System;
using System.IO;

namespace Rennorex.IO.PackageManagement
{
    /// <summary>
    /// 按版本存放的程序包：每个版本一个文件夹，current 是指向正在使用的版本的目录联接。
    /// </summary>
    public class VersionedPackageDirectory
    {
        private const string CurrentDirectoryName = "current";

        public VersionedPackageDirectory(string rootDirectory)
        {
            RootDirectory = rootDirectory ?? throw new ArgumentNullException(nameof(rootDirectory));
        }

        /// <summary>
        /// 程序包的根文件夹。
        /// </summary>
        public string RootDirectory { get; }

        public bool CopyAsCurrent(string sourceDirectory, string version) => CopyAsCurrent(new DirectoryInfo(sourceDirectory), version);

        /// <summary>
        /// 把 <paramref name="sourceDirectory"/> 复制为版本 <paramref name="version"/> 的文件夹，并让 current 指向它。
        /// 如果这个版本的文件夹已存在而且正是 current 所指向的，则不能替换正在使用的版本，返回 false。
        /// </summary>
        public bool CopyAsCurrent(DirectoryInfo sourceDirectory, string version)
        {
            var versionDirectory = Path.Combine(RootDirectory, version);
            var currentDirectory = Path.Combine(RootDirectory, CurrentDirectoryName);
            if (Directory.Exists(versionDirectory))
            {
                var currentTarget = new DirectoryInfo(currentDirectory).LinkTarget;
                // The link target may be relative, so it is combined with the root, made absolute
                // and stripped of a trailing separator before a case-insensitive compare; for
                // example root C:\pkg, version 2.0 and current pointing at C:\pkg\2.0\ match, so
                // nothing is copied.
                if (currentTarget != null && string.Equals(
                        Path.GetFullPath(Path.Combine(RootDirectory, currentTarget)).TrimEnd(Path.DirectorySeparatorChar),
                        Path.GetFullPath(versionDirectory).TrimEnd(Path.DirectorySeparatorChar),
                        StringComparison.OrdinalIgnoreCase))
                {
                    return false;
                }

                // An existing version that is not current is deleted and copied again in full, so
                // files missing from the new source do not remain.
                PackageDirectory.Delete(versionDirectory);
            }

            // The copy finishes before current is relinked, so current keeps its old target while
            // copying.
            CopyDirectory(sourceDirectory, new DirectoryInfo(versionDirectory));
            PackageDirectory.Link(currentDirectory, versionDirectory, true);
            return true;
        }

        private static void CopyDirectory(DirectoryInfo source, DirectoryInfo target)
        {
            // Create does nothing if the folder exists; same-named files are overwritten and
            // subfolders are copied recursively by name.
            target.Create();
            foreach (var file in source.EnumerateFiles())
            {
                file.CopyTo(Path.Combine(target.FullName, file.Name), true);
            }

            foreach (var directory in source.EnumerateDirectories())
            {
                CopyDirectory(directory, new DirectoryInfo(Path.Combine(target.FullName, directory.Name)));
            }
        }
    }
}
