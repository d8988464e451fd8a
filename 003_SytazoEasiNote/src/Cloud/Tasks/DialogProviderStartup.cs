/*
 * Sets up the app's dialog provider on the current startup thread, after the basic-info and
 * configuration tasks and before CoreUI. One EasiDialogProvider wrapping EasiNoteMessageBoxShow
 * becomes both DialogService.Current and the notification target, and MessageBoxUtils is
 * registered as the notification extension provider.
 */
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI;
using Sytazo.EasiNote.Utils;
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.EasiNote.Startup;
using Sytazo.EasiUI.Controls;
using Sytazo.Windows.Notifications;
namespace Sytazo.EasiNote.Cloud.Tasks;

[StartupTask(
    BeforeTasks = "CoreUI",
    AfterTasks = "ENBasicInfoStartup;ConfigurationStartup",
    Scheduler = StartupScheduler.CurrentThread,
    CriticalLevel = StartupCriticalLevel.Critical,
    Categories = StartupCategory.EasiNote
    )]
public class DialogProviderStartup : StartupTask
{

    protected override Task RunAsync(IStartupContext context)
    {
        var dialogProvider = new EasiDialogProvider(new EasiNoteMessageBoxShow());

        DialogService.Current = dialogProvider;
        EN.ENStaticInfoHelper.SetNotification(dialogProvider);
        EasiNotificationExtensions.SetEasiNotificationExtensionProvider(new MessageBoxUtils());

        return CompletedTask;
    }
}
