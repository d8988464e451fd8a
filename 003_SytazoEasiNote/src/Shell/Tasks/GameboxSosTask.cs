/*
 * During startup this only subscribes to the app's Ready event. Once Ready fires, and only when no
 * placement option was given and GameboxDetector finds at least one result, it sends a
 * "GameboxWillInjectIntoShell" notification with the current process id through the duplex client.
 */
using System;
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.DuplexInstance.Client;
using Sytazo.EasiNote.Business.Security;
using static Sytazo.EasiNote.EN;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiNote.Shell.Tasks
{
    [StartupTask(Categories=StartupCategory.ShellAll,Scheduler = StartupScheduler.Default, AfterTasks = StartupEventTasks.Foundation,BeforeTasks =StartupEventTasks.UI, CriticalLevel = StartupCriticalLevel.HigherThanNormal)]
    public class GameboxSosTask : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // EN.App must already exist when this task runs; the check itself waits until Ready
            // fires.
            EN.App!.Ready += App_Ready;
            return base.RunAsync(context);
        }

        private void App_Ready(object? sender, EventArgs e)
        {
            if (string.IsNullOrWhiteSpace(CommandOptions.Placement))
            {
                if (GameboxDetector.Detect().Count > 0)
                {
                    ClientProxy.Instance.Notify("GameboxWillInjectIntoShell", ProcessHelper.GetCurrentProcessId());
                }
            }
        }
    }
}
