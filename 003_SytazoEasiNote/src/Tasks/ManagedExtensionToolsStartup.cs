/*
 * Registers the managed tool global messenger factory and calls SetInitialize on the shared
 * ManagedToolsFactory instance, after LoadExtensionStartup and before the user interface tasks.
 * The task is marked CriticalLevel Ignore and returns the base RunAsync result.
 */
using System.Threading.Tasks;

using Sytazo.Composition;
using Sytazo.EasiNote.AppCenter.ManagedTools;
using Sytazo.EasiNote.AppCenterCore.ManagedTools;
using Sytazo.EasiNote.Business.AppCenter.ManagedTools;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(Categories = StartupCategory.Extension | StartupCategory.Essential, BeforeTasks = TaskNames_UserInterface,
        AfterTasks = "LoadExtensionStartup", CriticalLevel = StartupCriticalLevel.Ignore)]
    internal class ManagedExtensionToolsStartup: StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            Container.Current.Set<IManagedToolGlobalMessenger>(() => new ManagedToolGlobalMessenger());
            ManagedToolsFactory.Instance.SetInitialize();

            return base.RunAsync(context);
        }
    }
}
