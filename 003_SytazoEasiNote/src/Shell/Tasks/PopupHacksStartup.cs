/*
 * Startup task that calls PopupHacks once to turn off system menu popup alignment, ordered against
 * the Foundation and MainWindow tasks by its attribute.
 */
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Utils;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Shell.Tasks
{
    [StartupTask(
        BeforeTasks = "MainWindow",
        AfterTasks = "Foundation",
        CriticalLevel = StartupCriticalLevel.High)]
    internal sealed class PopupHacksStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            PopupHacks.DisableSystemMenuPopupAlignment();

            return base.RunAsync(context);
        }
    }
}
