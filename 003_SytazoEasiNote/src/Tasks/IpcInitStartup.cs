/*
 * Registers a factory for the IPC logger provider and a lazy registration of ApplicationIpcManager
 * in the container, without starting any server. IpcReadyStartup lists this task as a prerequisite
 * and later resolves the manager to start its servers.
 */
using System;
using System.Threading.Tasks;

using Sytazo.Composition;
using Sytazo.EasiNote.Ipc;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(Categories = StartupCategory.ENIpcInit | StartupCategory.Essential, BeforeTasks = "ENApiStartup",
        AfterTaskList = new[] { TaskNames_ENBasicInfo, TaskNames_ContainerInit, TaskNames_ConfigurationFileInfo },
        CriticalLevel = StartupCriticalLevel.Exception)]
    internal sealed class IpcInitStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            Container.Current.Set<IENIpcLoggerProvider>(() => new ENIpcLoggerProvider());
            Container.Current.LazySet<ApplicationIpcManager>();

            return StartupTask.CompletedTask;
        }
    }
}
