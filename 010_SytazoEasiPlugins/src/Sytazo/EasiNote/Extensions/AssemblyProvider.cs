/*
 * Starts the web-tool extension in one of two modes, chosen from the command options. Both modes
 * build the same Markdown logger, create the log folder, initialize the feature entry and register
 * the launch URL filter. The cloud mode then requires an OS version of at least 6.1.7601 and an
 * NTFS local drive before starting WebToolManager after a delay. The shell mode runs WebToolLoader
 * straight away. Exceptions that reach Run are logged as warnings and are not rethrown.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;

using Sytazo.EasiPlugins.Models;
using Sytazo.EasiPlugins.Utils;
using Sytazo.EasiPlugins.WebTools;
using Sytazo.EasiPlugins.WebTools.Cloud;
using Sytazo.EasiPlugins.WebTools.FeatureEntry;
using Sytazo.EasiPlugins.WebTools.Shell;
using Sytazo.EasiPlugins.WebTools.Shell.LaunchUrlFilters;

using Rennorex.Logging;
using Rennorex.Logging.IO;
using Rennorex.Logging.Markdown;

namespace Sytazo.EasiNote.Extensions
{
    public class AssemblyProvider
    {
        private static void Main(string[] args)
        {

        }

        /// <summary>
        /// Because this is async void, callers cannot await it or see its failures. The catch
        /// block's warning log is the only trace of an error.
        /// </summary>
        public async void Run()
        {
            try
            {
                var workingDirectory = new DirectoryInfo(Path.Combine(EN.Path.ApplicationDataFolder, "WebTools"));

                var configs = EN.AppConfigs.Of<ExtensionConfiguration>();
                if (EN.CommandOptions.IsCloud)
                {
                    await RunInCloud(workingDirectory, configs).ConfigureAwait(false);
                }
                else
                {
                    await RunInShell(workingDirectory, configs).ConfigureAwait(false);
                }
            }
            catch (Exception ex)
            {
                Sytazo.IO.Log.Warn(ex);
            }
        }

        private static async Task RunInCloud(DirectoryInfo workingDirectory, ExtensionConfiguration configs)
        {
            var logger = new MarkdownLogger(
                    new FileInfo(Path.Combine(Sytazo.IO.Log.LogFolder, "WebTool.Info.md")),
                    new FileInfo(Path.Combine(Sytazo.IO.Log.LogFolder, "WebTool.Error.md")))
                { Level = configs.LogLevel }.WithWholeFileOverride();

            // Creates the log folder before the first log call below. If the folder already
            // exists, this does nothing.
            Directory.CreateDirectory(Sytazo.IO.Log.LogFolder);
            logger.Trace("作为插件启动……");

            await FeatureEntryFactory.InitFeatureEntry(logger);

            logger.Message("初始化入口控制结束。");

            LaunchUrlFilterStartup.RegisterLaunchFilter();

            #region 验证系统版本

            var systemVersion = Environment.OSVersion.Version;
            var supportedSystemVersion = new Version(6, 1, 7601, 0);

            // Version compares component by component, so 6.1.7600 exits here while 6.1.7601.0 or
            // 10.0 continues.
            if (systemVersion < supportedSystemVersion)
            {
                logger.Warning($"系统版本号 {systemVersion} 不符合要求，退出。");
                return;
            }

            #endregion
            #region 验证本地硬盘并且解压支持的格式

            // Takes the first character of the full path, such as "C" from a drive path. A UNC
            // path yields a backslash, fails the letter test and stops the install.
            var root = workingDirectory.FullName.Substring(0, 1);
            if (!char.IsLetter(root[0]))
            {
                logger.Warning($"非本地驱动器无法安装插件：{workingDirectory.FullName}。");
                return;
            }

            var actualDrive = new DriveInfo(root);
            var driveFormat = actualDrive.SafeGetDriveFormat();
            // The comparison ignores case, so "ntfs" passes. A null or any other format exits.
            if (!string.Equals(driveFormat, "NTFS", StringComparison.OrdinalIgnoreCase))
            {
                logger.Warning($"驱动器 {actualDrive.RootDirectory} 的格式为 {driveFormat} 不符合要求，退出。");
                return;
            }

            #endregion

            // With a debugger attached, the wait is cut to 1000 ms instead of the configured
            // delay.
            var delayInMilliseconds = Debugger.IsAttached ? 1000 : configs.OtaDelay;
            logger.Trace($"等待空闲时间，预计剩余 {delayInMilliseconds}ms。");

            // The continuation is discarded, so RunInCloud returns before WebToolManager starts.
            // Errors inside the async lambda are caught there and logged as fatal, because nothing
            // observes the task.
            _ = Task.Delay(delayInMilliseconds).ContinueWith(async t =>
            {
                try
                {
                    await new WebToolManager(logger, workingDirectory, configs).RunAsync().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    logger.Fatal(ex, "Web 插件服务因为未知错误而异常中止。");
                }
            });
        }

        private static async Task RunInShell(DirectoryInfo workingDirectory, ExtensionConfiguration configs)
        {
            var logger = new MarkdownLogger(
                    new FileInfo(Path.Combine(Sytazo.IO.Log.LogFolder, "WebTool.Info.md")),
                    new FileInfo(Path.Combine(Sytazo.IO.Log.LogFolder, "WebTool.Error.md")))
                { Level = configs.LogLevel }.WithWholeFileOverride();

            Directory.CreateDirectory(Sytazo.IO.Log.LogFolder);

            await FeatureEntryFactory.InitFeatureEntry(logger);
            logger.Message("初始化入口控制结束。");

            LaunchUrlFilterStartup.RegisterLaunchFilter();

            // Unlike the cloud mode, this awaits the loader directly, with no OS version or drive
            // checks and no delay.
            await new WebToolLoader(logger, workingDirectory, configs).Run();
        }
    }
}
