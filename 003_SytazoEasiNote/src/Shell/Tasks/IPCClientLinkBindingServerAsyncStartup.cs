/*
 * Binds the shell IPC link to its server once link initialization has run. Because the binding
 * task is returned, this startup task completes only when binding completes.
 */
using Sytazo.EasiNote.IPCLinks;
using System.Threading.Tasks;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Shell.Tasks
{
    [StartupTask(Categories=StartupCategory.ShellAll, BeforeTasks = StartupEventTasks.Foundation, AfterTasks = StartupTaskType.IPCLinkInitializeStartup, CriticalLevel = StartupCriticalLevel.DependOn)]
    sealed class IPCClientLinkBindingServerAsyncStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            return IPCLinkProviderFactory.ShellLinkProvider.BindingServerAsync();
        }
    }
}
