/*
 * Fetches the host backup strategy as a startup task. It is ordered after account service startup
 * and before assembly API startup, and it finishes through the base implementation.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Web.HostBackup;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Shell.Tasks
{
    [StartupTask(Categories = StartupCategory.ShellAll, BeforeTasks = StartupTaskType.AssemblyApiStartup, AfterTaskList = new[] { StartupTaskType.AccountServiceStartup }, CriticalLevel = StartupCriticalLevel.DependOn)]
    sealed class HostBackupStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            EasiNoteHostBackupFactory.FetchBackupStrategy();

            return base.RunAsync(context);
        }
    }
}
