/*
 * Starts the helper in two stages. Run with one argument, the uninstaller path, it copies its own
 * folder and the sibling runtime folder into a fresh temp directory, relaunches the copy with
 * -UninstallerFilePath and that path, then exits. The copy, given exactly those two arguments,
 * shows the WPF wizard. Any other argument count does nothing.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;

namespace NsisHelper
{
    class Program
    {
        private static string? _uninstallerFilePath;
        [STAThread]
        private static void Main(string[] args)
        {
            if (args.Length == 1)
            {
                // The quotes keep a path that contains spaces together as one argument.
                Process.Start(CopyToTempFolder(), $"-UninstallerFilePath \"{args[0]}\"");
                return;
            }

            if (args.Length == 2 && string.Equals(args[0], "-UninstallerFilePath", StringComparison.Ordinal))
            {
                _uninstallerFilePath = args[1];
                RunApp();
            }
        }

        private static string CopyToTempFolder()
        {
            var currentFolder = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);
            var runtimeFolder = Path.Combine(currentFolder!, @"..\runtime");

            // GetRandomFileName gives each run its own folder, such as NsisHelper_ab3x9k2q.z1p
            // under EasiNote5 in the temp path. The tool goes into nsishelper with runtime beside
            // it, which keeps the same ..\runtime layout relative to the exe.
            var tempPath = Path.Combine(Path.GetTempPath(), "EasiNote5\\NsisHelper_" + Path.GetRandomFileName());

            var toolFolder = Path.Combine(tempPath, "nsishelper");
            var libraryFolder = Path.Combine(tempPath, "runtime");

            CopyFolder(currentFolder!, toolFolder);
            CopyFolder(runtimeFolder, libraryFolder);

            return Path.Combine(toolFolder, "NsisHelper.exe");
        }

        /// <summary>
        /// Copies files and subfolders recursively and overwrites existing files; a missing source
        /// throws DirectoryNotFoundException, which stops the relaunch.
        /// </summary>
        public static void CopyFolder(string sourcePath, string destPath)
        {
            if (!Directory.Exists(sourcePath))
            {
                throw new DirectoryNotFoundException("源目录不存在！" + sourcePath);
            }

            if (!Directory.Exists(destPath))
            {
                Directory.CreateDirectory(destPath);
            }

            Directory.GetFiles(sourcePath).ToList().ForEach(f =>
            {
                var destFile = Path.Combine(destPath, Path.GetFileName(f));
                File.Copy(f, destFile, true);
            });
            Directory.GetDirectories(sourcePath).ToList().ForEach(f =>
            {
                var folderFileName = Path.Combine(destPath, Path.GetFileName(f));
                CopyFolder(f, folderFileName);
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void RunApp()
        {
            var app = new App();
            app.InitializeComponent();

            // An empty path returns before app.Run, so no window is shown and the process ends.
            if (string.IsNullOrEmpty(_uninstallerFilePath))
            {
                return;
            }

            app.Startup += (sender, args) =>
            {
                new MainWindow(_uninstallerFilePath!).Show();
            };
            app.Run();
        }
    }
}
