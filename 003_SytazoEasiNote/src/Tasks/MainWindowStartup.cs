/*
 * Awaits the operation that LaunchStartup provides, which AfterTasks orders to run first. Startup
 * completion therefore waits until the main window has rendered or LaunchStartup has reported by
 * another path.
 */
using System.Threading.Tasks;

using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(Categories = StartupCategory.Essential | StartupCategory.Kernel,
    BeforeTasks = StartupTask.TaskNames_StartupCompleted, AfterTasks = nameof(LaunchStartup), CriticalLevel = StartupCriticalLevel.Exception)]
    internal sealed class MainWindowStartup : StartupTask
    {
        protected override async Task RunAsync(IStartupContext context)
        {
            var activateOperation = FetchValue<LaunchStartup, Sytazo.Windows.Threading.DispatcherAsyncOperation<object>>();
            await activateOperation;
        }
    }
}
