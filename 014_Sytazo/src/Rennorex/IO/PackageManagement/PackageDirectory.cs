/*
 * Deletes, moves and links package folders, treating directory links specially: a link is removed
 * on its own without touching the folder it points to. Move and Link can first clear their
 * destination through Delete, because the underlying calls fail when the destination already
 * exists.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace Rennorex.IO.PackageManagement
{
    /// <summary>
    /// 程序包文件夹的删除、移动与目录联接。目录联接本身被删除或移动时不影响其目标。
    /// </summary>
    public static class PackageDirectory
    {
        /// <summary>
        /// 删除文件夹；如果是目录联接，则只删除联接本身。文件夹不存在时什么也不做。
        /// </summary>
        public static void Delete(string directory)
        {
            var info = new DirectoryInfo(directory);
            // LinkTarget is non-null for a junction or symbolic link, so a link is recognised
            // before the Exists test, and the non-recursive Delete removes only the link entry.
            if (info.LinkTarget != null)
            {
                info.Delete();
            }
            else if (info.Exists)
            {
                // Only a real folder is deleted recursively; a missing path matches neither branch
                // and nothing happens.
                info.Delete(true);
            }
        }

        /// <summary>
        /// 移动文件夹（或目录联接）到新的位置。
        /// </summary>
        public static void Move(string sourceDirectory, string targetDirectory, DirectoryOverwriteStrategy strategy)
        {
            if (strategy == DirectoryOverwriteStrategy.Overwrite)
            {
                Delete(targetDirectory);
            }

            Directory.Move(sourceDirectory, targetDirectory);
        }

        /// <summary>
        /// 建立从 <paramref name="linkDirectory"/> 到 <paramref name="targetDirectory"/> 的目录联接：
        /// Windows 上是目录联接（junction），其它系统上是符号链接。
        /// </summary>
        /// <param name="linkDirectory">联接所在的位置。</param>
        /// <param name="targetDirectory">联接指向的文件夹。</param>
        /// <param name="overwrite">联接位置已有文件夹或联接时，是否先删除它。</param>
        public static void Link(string linkDirectory, string targetDirectory, bool overwrite)
        {
            if (overwrite)
            {
                Delete(linkDirectory);
            }

            if (!OperatingSystem.IsWindows())
            {
                // The target path is stored as given, so the system resolves a relative target
                // against the link's own folder.
                Directory.CreateSymbolicLink(linkDirectory, targetDirectory);
                return;
            }

            // A junction needs no extra privilege, unlike a directory symbolic link.
            var startInfo = new ProcessStartInfo("cmd.exe", $"/c mklink /J \"{linkDirectory}\" \"{targetDirectory}\"")
            {
                CreateNoWindow = true,
                UseShellExecute = false,
            };
            using var process = Process.Start(startInfo)!;
            // Waiting for mklink ensures the junction exists before returning; a non-zero exit
            // code, for example when the link path still exists because overwrite was false,
            // becomes an IOException.
            process.WaitForExit();
            if (process.ExitCode != 0)
            {
                throw new IOException($"无法建立目录联接 {linkDirectory} -> {targetDirectory}，退出代码 {process.ExitCode}。");
            }
        }
    }
}
