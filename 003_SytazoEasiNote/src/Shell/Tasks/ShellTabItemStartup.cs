/*
 * Registers, in the composition container, a factory lambda that creates a ShellTabItemDecorator
 * for IShellTabItem. It runs after container setup and before assembly API startup.
 */
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.Views.ViewModels;

namespace Sytazo.EasiNote.Shell.Tasks
{
    [StartupTask(Categories = StartupCategory.Application, AfterTasks = "ContainerStartup", BeforeTasks = "AssemblyApiStartup", CriticalLevel = StartupCriticalLevel.O2_420s)]
    public class ShellTabItemStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            /*
             * 注册ShellTabItemDecorator
             */
            Container.Current.Set<IShellTabItem>(() => new ShellTabItemDecorator());

            return base.RunAsync(context);
        }
    }
}
