/*
 * Resolves the ApplicationIpcManager that IpcInitStartup registered, which is listed in
 * AfterTaskList so the registration exists. It then starts the JSON direct-routed provider's
 * server and then the main IPC provider's server, both synchronously, before the core collection
 * tasks.
 */
using System.Threading.Tasks;

using Sytazo.Composition;
using Sytazo.EasiNote.Ipc;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(Categories = StartupCategory.ENIpcInit | StartupCategory.ENIpcReady, BeforeTasks = TaskNames_CoreCollection,
        AfterTaskList = new[] { nameof(IpcInitStartup), TaskNames_ConfigurationFileInfo },
        CriticalLevel = StartupCriticalLevel.Exception)]
    internal sealed class IpcReadyStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            var applicationIpcManager = Container.Current.Get<ApplicationIpcManager>();
            var ipcProvider = applicationIpcManager.GetOrCreateIpcProvider();
            _ = ipcProvider.IsStarted;
            applicationIpcManager.GetJsonIpcDirectRoutedProvider().StartServer();
            ipcProvider.StartServer();

            return StartupTask.CompletedTask;
        }
    }
}
