/*
 * Given a window and its Closing arguments: when a close of the application's main window is not
 * cancelled, it logs the fact and sets the application to shut down on main-window close.
 */
using System.ComponentModel;
using System.Windows;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.LifeCycle.Shell.Closes
{
    /// <summary>
    /// Shell 主窗口关闭前的处理：主窗口关闭时整个 Shell 退出
    /// </summary>
    public static class ShellAppClosingHandler
    {
        public static void OnClosing(Window window, CancelEventArgs eventArgs)
        {
            if (!eventArgs.Cancel && window == Application.Current?.MainWindow)
            {
                Log.Info("[ShellAppClosingHandler] The main window closes; the shell exits.");
                Application.Current.ShutdownMode = ShutdownMode.OnMainWindowClose;
            }
        }
    }
}
