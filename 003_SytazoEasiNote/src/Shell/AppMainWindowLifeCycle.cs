/*
 * Receives load, render and close callbacks from the shell's windows and turns the first content
 * render into the application-wide Ready signal. OnContentRendered focuses windows that are shown
 * activated, and then runs the ready sequence once only, guarded by IsReady. That sequence raises
 * Ready, notifies the Cloud with SetAppReady and reports visibility to AppMonitor. Closing is
 * passed to ShellAppClosingHandler, which may cancel it through the event args. The other
 * callbacks only log.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Sytazo.EasiNote.Business.DuplexInstance.Client;
using Sytazo.EasiNote.Business.LifeCycle.Shell.Closes;
using Sytazo.EasiNote.UI.ShellCore;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;

namespace Sytazo.EasiNote.Shell
{
    /// <summary>
    /// 主窗口生命周期
    /// </summary>
    public class AppMainWindowLifeCycle : IShellMainWindowLifeCycle
    {
        public event EventHandler? Ready;
        public bool IsReady { get; private set; }

        private void RaiseReady(object? sender)
        {
            Ready?.InvokeOneByOne(sender, EventArgs.Empty);
        }

        /// <summary>
        /// 窗口Loaded
        /// </summary>
        public void OnLoaded(Window window)
        {
            Log.Info($"[{window.GetType().Name}] OnLoaded");
        }

        /// <summary>
        /// 窗口显示已经完全显示出来
        /// </summary>
        public void OnContentRendered(Window window)
        {
            Log.Info($"[{window.GetType().Name}] OnContentRendered");
            //编辑窗口呼出后，其他激活窗口有设备聚焦
            if (window.ShowActivated)
            {
                window.Focus();
            }

            // Later renders of the same or other windows only refocus; Ready is not raised again.
            if (IsReady)
            {
                return;
            }

            // IsReady is set before handlers run, so a handler that triggers another render cannot
            // re-enter this sequence.
            IsReady = true;
            Log.Info($"[AppLifeCycle] RaiseReady Start;");
            //设置IsReady后需要保证调用
            RaiseReady(this);
            Log.Info($"[AppLifeCycle] RaiseReady End;");

            //窗口显示后再通知前台窗口变化，以免和topWindow的OnActivated误判
            ClientProxy.Instance.Notify(ClientToCloudNotifyId.SetAppReady);

            AppMonitor.OnWindowVisible();
        }

        /// <summary>
        /// 窗口正在关闭，用户可以通过e.Cancel = true来中断关闭流程。
        /// </summary>
        public void OnClosing(Window window, CancelEventArgs eventArgs)
        {
            Log.Info($"[{window.GetType().Name}] OnClosing");
            //ShellAppClosingHandler.OnClosing关闭服务需要使用Current.MainWindow
            //当用户点击系统关闭按钮时，Window.IsClosing: false;IsFocused:true;IsVisible:true

            ShellAppClosingHandler.OnClosing(window, eventArgs);
        }

        /// <summary>
        /// 窗口关闭完毕，该事件可以进行资源清理的工作。
        /// </summary>
        public void OnClosed(Window window)
        {
            Log.Info($"[{window.GetType().Name}] OnClosed");
        }
    }
}
