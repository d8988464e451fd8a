/*
 * Shows or hides a window. Both methods return a task that finishes after the window's dispatcher
 * has worked through Loaded priority, so callers can await layout before going on.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 显示与隐藏 Shell 的主窗口（窗口只隐藏，不关闭）
    /// </summary>
    public static class WindowShowCloseHelper
    {
        /// <summary>
        /// 显示窗口；<paramref name="silent"/> 时不激活它。窗口布局完成后返回
        /// </summary>
        public static Task ShowVisibly(Window window, bool silent)
        {
            // Must be set before Show, so that a silent show does not take focus.
            window.ShowActivated = !silent;
            window.Show();
            // A window that was left minimized stays minimized after Show, so its state is
            // restored here.
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }

            if (!silent)
            {
                window.Activate();
            }

            // An empty callback queued at Loaded priority runs only after pending layout work, so
            // awaiting it waits for that layout.
            return window.Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Loaded).Task;
        }

        /// <summary>
        /// 窗口显示并渲染但看不见：从未显示过的窗口最小化显示、不激活（用户可从任务栏还原）；已显示的窗口被隐藏
        /// </summary>
        public static Task ShowInvisibly(Window window)
        {
            // IsLoaded tells whether the window has been shown before. A window that was shown is
            // only hidden.
            if (window.IsLoaded)
            {
                window.Hide();
            }
            else
            {
                window.ShowActivated = false;
                // A window that was never shown is shown minimized and not activated, so it gets
                // created and rendered while staying out of sight.
                window.WindowState = WindowState.Minimized;
                window.Show();
            }

            return window.Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Loaded).Task;
        }
    }
}
