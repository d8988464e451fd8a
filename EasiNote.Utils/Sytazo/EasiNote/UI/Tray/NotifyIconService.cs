using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.LifeCycle.Cloud;
using Sytazo.Windows.Localization;
using Forms = System.Windows.Forms;

namespace Sytazo.EasiNote.UI.Tray
{
    /// <summary>
    /// Cloud 的托盘图标（打开课件主页、退出）与它的窗口：课件主页（新建白板）和登录窗口
    /// </summary>
    public class NotifyIconService : INotifyProvider, IBizWindowProvider
    {
        /// <summary>
        /// Null until InitTrayViewDelay runs. ShutdownAll checks for this.
        /// </summary>
        private Forms.NotifyIcon? _notifyIcon;

        public bool IsDelayInitialized { get; private set; }

        public IBizWindowProvider BizWindowProvider => this;

        public Window? PcHubWindow { get; private set; }

        public Window? EditingLoginWindow { get; private set; }

        /// <summary>
        /// Call once. Each call creates another visible tray icon and replaces the field.
        /// </summary>
        public void InitTrayViewDelay()
        {
            var menu = new Forms.ContextMenuStrip();
            // The returned task is discarded, so the click handler does not wait for the window.
            menu.Items.Add(Lang.Get("Lang.Tray.Open"), null, (_, _) => _ = ShowEditingCloudWindowAsync(false));
            menu.Items.Add(Lang.Get("Lang.Update.NotUse"), null, (_, _) => _ = ShutdownAll());
            _notifyIcon = new Forms.NotifyIcon
            {
                Icon = System.Drawing.SystemIcons.Application,
                Text = EN.Info.Version,
                ContextMenuStrip = menu,
                Visible = true,
            };
            _notifyIcon.DoubleClick += (_, _) => _ = ShowEditingCloudWindowAsync(false);
            IsDelayInitialized = true;
        }

        public Task ShowEditingCloudWindowAsync(bool silent)
        {
            // Runs on the WPF dispatcher, so tray callbacks from any thread can touch windows. The
            // returned task completes after Show.
            return Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // One hub window is reused. Its Closed handler clears the field, so the next call
                // builds a new one.
                if (PcHubWindow == null)
                {
                    var newBoard = new Button { Content = Lang.Get("Lang.Tray.NewBoard"), Margin = new Thickness(24), Padding = new Thickness(16, 8, 16, 8) };
                    newBoard.Click += (_, _) => _ = ClientCreator.WaitNewEmptyEasiNoteAsync(AppMode.Edit, false);
                    PcHubWindow = new Window { Title = Lang.Get("Lang.App.Title"), Content = newBoard, SizeToContent = SizeToContent.WidthAndHeight };
                    PcHubWindow.Closed += (_, _) => PcHubWindow = null;
                }

                // When silent is true, the window is shown without taking focus.
                PcHubWindow.ShowActivated = !silent;
                PcHubWindow.Show();
            }).Task;
        }

        /// <summary>
        /// Returns before the window exists. closeAction runs once, when this window closes.
        /// </summary>
        public void ShowPcLoginWindowWithCloseAction(Action closeAction)
        {
            Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // Each call creates a new window and overwrites the field, so the property holds
                // the latest one.
                EditingLoginWindow = new Window
                {
                    Title = Lang.Get("Lang.Update.Login"),
                    Content = new TextBlock { Text = Lang.Get("Lang.Tray.LoginUnavailable"), Margin = new Thickness(24) },
                    SizeToContent = SizeToContent.WidthAndHeight,
                };
                EditingLoginWindow.Closed += (_, _) =>
                {
                    EditingLoginWindow = null;
                    closeAction();
                };
                EditingLoginWindow.Show();
            });
        }

        public void ShowSwitchAccountWindow(object? data)
        {
            Application.Current.Dispatcher.InvokeAsync(() => new Window
            {
                Title = Lang.Get("Lang.Tray.SwitchAccount"),
                Content = new TextBlock { Text = Lang.Get("Lang.Tray.LoginUnavailable"), Margin = new Thickness(24) },
                SizeToContent = SizeToContent.WidthAndHeight,
            }.Show());
        }

        public void HideIWBWindows()
        {
            // Hides rather than closes, so the window and its state are kept for the next show.
            Application.Current.Dispatcher.InvokeAsync(() => PcHubWindow?.Hide());
        }

        public Task ShutdownAll()
        {
            // The flag is set at once, before the dispatcher work, even while the UI thread is
            // busy.
            CloudFlowHelper.SetWholeApplicationExiting();
            return Application.Current.Dispatcher.InvokeAsync(() =>
            {
                if (_notifyIcon != null)
                {
                    // Hidden before disposal so the icon leaves the tray at once instead of
                    // staying until the mouse passes over it.
                    _notifyIcon.Visible = false;
                    _notifyIcon.Dispose();
                }

                Application.Current.Shutdown();
            }).Task;
        }
    }
}
