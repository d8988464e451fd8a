/*
 * Initializes the account plugin factory, then builds the plugins on a thread-pool thread so
 * startup does not wait for them.
 */
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.Account.Plugin;

namespace Sytazo.EasiNote.Cloud.Tasks
{
    /// <summary>
    /// 懒加载插件数据
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.UI,
        CriticalLevel = StartupCriticalLevel.Critical,
        BeforeTasks = "LaunchStartup",
        AfterTasks = "ENApiStartup")]
    internal sealed class PluginLoadStartup : StartupTask
    {
        /// <inheritdoc/>
        protected override Task RunAsync(IStartupContext context)
        {
            AccountPluginFactory.Init();
            // The build task is neither awaited nor stored, so its failures and completion are not
            // seen by the startup pipeline.
            Task.Run(AccountPluginFactory.Build);
            return CompletedTask;
        }
    }
}
