/*
 * Fetches the host backup strategy during startup, ordered after the account service and before
 * the API startup task, so the API can use the chosen host.
 */
using Sytazo.EasiNote.Business.Web.HostBackup;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks
{
    /// <summary>
    /// 独研需求，HostBackup智能选择, Feature后续会识别
    /// 时间上限无法升格，否则影响启动体验
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.UI,
        CriticalLevel = StartupCriticalLevel.AbsoluteCritical,
        BeforeTasks = "ENApiStartup",
        AfterTaskList = new string[] { "AccountServiceStartup" }
    )]
    internal sealed class HostBackupStartup : StartupTask
    {
        /// <inheritdoc/>
        protected override Task RunAsync(IStartupContext context)
        {
            // The fetch call is not awaited here, so this task finishes as soon as the call
            // returns.
            EasiNoteHostBackupFactory.FetchBackupStrategy();
            return base.RunAsync(context);
        }
    }
}
