/*
 * Runs the plugin extension service. Run builds a Markdown logger at the configured log level.
 * Outside cloud mode it checks the OS version and that the extensions folder is on an NTFS drive
 * with a drive letter. If those checks pass, it schedules an ExtensionManager to run after a
 * delay. A failed check logs a warning and returns without scheduling anything. Run returns as
 * soon as the delay is scheduled, and the manager's exceptions go to a Fatal log entry instead of
 * the caller.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using Sytazo.EasiNote;
using Sytazo.EasiPlugins.ExtensionService.Management;
using Sytazo.EasiPlugins.Models;
using Sytazo.EasiPlugins.Utils;
using Rennorex.Logging;
using Rennorex.Logging.IO;
using Rennorex.Logging.Markdown;

namespace Sytazo.EasiNote.Extensions
{
    /// <summary>
    /// 负责提供插件程序集的服务模块
    /// </summary>
    public class AssemblyProvider
    {
        #region 外部接口

        /// <summary>
        /// 程序入口。
        /// </summary>
        public static void Main(string[] args)
        {
            // do nothing
        }

        /// <summary>
        /// 运行插件服务
        /// </summary>
        public void Run()
        {
            var workingDirectory = new DirectoryInfo(Path.Combine(EN.Path.ApplicationDataFolder, "Extensions"));
            var logDir = Path.Combine(EN.Path.ApplicationDataFolder, "Log");
            // 在这里读取配置，这样方便用户随时修改并对下一次生效。
            var configs = EN.AppConfigs.Of<ExtensionConfiguration>();
            var logger = new MarkdownLogger(new FileInfo(Path.Combine(logDir, "ExtensionService.Info.md")),
                                            new FileInfo(Path.Combine(logDir, "ExtensionService.Error.md")), "\n")
            {
                Level = configs.LogLevel,
            }.WithWholeFileOverride(true);

            // In cloud mode nothing runs beyond the logger setup, and Run returns at once.
            if (!EN.CommandOptions.IsCloud)
            {
                logger.Trace("作为插件启动……");
                // 检查操作系统是否符合要求
                // see: kMinRequiredOSVersion: Windows 7 SP1
                var osVersion = Environment.OSVersion.Version;
                var minRequiredVersion = new Version(6, 1, 7601, 0);
                if (osVersion < minRequiredVersion)
                {
                    logger.Warning($"系统版本号 {osVersion} 不符合要求，退出。");
                    return;
                }

                // 检查本地驱动器及其格式是否符合要求
                var driveLetter = workingDirectory.FullName[..1];
                // For a path such as C:\... the first character is the drive letter, while a UNC
                // path starts with a backslash and is rejected here.
                if (!char.IsLetter(driveLetter[0]))
                {
                    logger.Warning("非本地驱动器无法安装插件：" + workingDirectory.FullName + "。");
                    return;
                }

                var driveInfo = new DriveInfo(driveLetter);
                var driveFormat = driveInfo.SafeGetDriveFormat();
                // The comparison ignores case, so a format reported as ntfs also passes, and any
                // other reported format ends Run.
                if (!string.Equals(driveFormat, "NTFS", StringComparison.OrdinalIgnoreCase))
                {
                    logger.Warning($"驱动器 {driveInfo.RootDirectory} 的格式为 {driveFormat} 不符合要求，退出。");
                    return;
                }

                // With a debugger attached the wait is fixed at one second instead of the
                // configured OtaDelay in milliseconds.
                var delay = Debugger.IsAttached ? 1000 : configs.OtaDelay;
                logger.Trace($"等待空闲时间，预计剩余 {delay}ms。");
                // The continuation is not awaited, so Run returns here, and the async lambda's own
                // try/catch is the only place its errors are logged.
                Task.Delay(delay).ContinueWith(async t =>
                {
                    try
                    {
                        logger.Message($"插件服务开始运行 {workingDirectory.FullName} LogLevel={configs.LogLevel} Host=<{configs.Host}>");
                        var manager = new ExtensionManager(logger, workingDirectory, configs);
                        await manager.RunAsync().ConfigureAwait(false);
                        logger.Message("插件服务已全部执行完毕");
                    }
                    catch (Exception ex)
                    {
                        logger.Fatal(ex, "插件服务因为未知错误而异常中止。");
                    }
                });
            }
        }
        #endregion
    }
}
