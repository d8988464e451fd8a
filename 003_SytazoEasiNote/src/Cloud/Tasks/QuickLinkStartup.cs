/*
 * When quick link is available, starts a global listener on the USB key. A gate lets it act only
 * when a display-mode client is connected and no login or account-switch window is open. When the
 * listener reports a connection and the cloud window is available, it opens the switch-account
 * window on the UI thread with the connected drivers' data.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.Account.Auth.LoginProvider.QuickLink;
using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.EasiNote.Customs.FeatureControllers;
using Sytazo.EasiNote.Hardware.USB;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.WindowsTray.BizWindow;
using System.Windows;

namespace Sytazo.EasiNote.Cloud.Tasks
{
    /// <summary>
    /// USBKey 快连的相关操作
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.UI,
        Scheduler = StartupScheduler.Foreground,
        BeforeTasks = "StartupCompleted",
        AfterTasks = "UI",
        CriticalLevel = StartupCriticalLevel.AbsoluteCritical)]
    public class QuickLinkStartup : StartupTask
    {
        /// <inheritdoc />
        protected override Task RunAsync(IStartupContext context)
        {
            // 检测 USBKey 上有没有登录信息
            if (!FeatureEntryControllerFactory.DisplayToolBarItemEntryController.IsQuickLinkAvailable)
            {
                // With quick link off, no listener is created and the handler below is never
                // attached.
                return CompletedTask;
            }

            GlobalQuickLinkListener.InitialGlobalQuickLinkListener(
                Container.Current.Get<IUSBKey>(), 
                () =>
                {
                    if (ClientManager.Instance.GetByAppMode(AppMode.Display).Count == 0)
                    {
                        return false;
                    }
                    
                    if (BusinessWindowFinder.EditingLoginWindow != null)
                    {
                        return false;
                    }
                    
                    if (BusinessWindowFinder.DisplayLoginWindow != null)
                    {
                        return false;
                    }
                    
                    if (BusinessWindowFinder.SwitchAccountWindow != null)
                    {
                        return false;
                    }
                    
                    return true;
                });

            // The listener can still be null after initialization; in that case the connection
            // handler is skipped.
            if (GlobalQuickLinkListener.QuickLinkListener != null)
            {
                GlobalQuickLinkListener.QuickLinkListener.Contented += (_, drivers) =>
                {
                    if (FeatureEntryControllerFactory.EasiNoteViewController.IsCloudWindowAvailable)
                    {
                        // Dispatched asynchronously because the event may be raised off the UI
                        // thread. If there is no application or dispatcher, the window is not
                        // shown.
                        Application.Current?.Dispatcher?.InvokeAsync(
                            () => CloudApi.NotifyIconProvider.ShowSwitchAccountWindow(drivers.Data));
                    }
                };
            }
            return CompletedTask;
        }
    }
}
