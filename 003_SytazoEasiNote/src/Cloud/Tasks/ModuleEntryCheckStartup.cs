/*
 * Refreshes the school resource feature entry each time an account login goes online.
 */
using Sytazo.EasiNote.Account.Auth.Login;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.EasiExplorer.SchoolResource;

namespace Sytazo.EasiNote.Cloud.Tasks
{
    /// <summary>
    /// Subscribes after UI startup, so logins that came online before this point do not trigger a
    /// refresh.
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.UI,
        BeforeTasks = "StartupCompleted",
        AfterTasks = "UI",
        CriticalLevel = StartupCriticalLevel.Higher)]
    internal class ModuleEntryCheckStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            ((IAccountLoginProvider)EN.Account).UserLoginOnline += async (sender, args) =>
            {
                // The handler is an async lambda, so the login event does not wait for the refresh
                // to finish.
                await SchoolResourceFeatureEntry.UpdateEntry();
            };
            return CompletedTask;
        }
    }
}
