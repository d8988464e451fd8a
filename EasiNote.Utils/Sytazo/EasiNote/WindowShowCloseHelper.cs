using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;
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
            window.ShowActivated = !silent;
            window.Show();
            if (window.WindowState == WindowState.Minimized)
            {
                window.WindowState = WindowState.Normal;
            }

            if (!silent)
            {
                window.Activate();
            }

            return window.Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Loaded).Task;
        }

        /// <summary>
        /// 窗口创建好（有句柄）但不可见；已显示的窗口被隐藏
        /// </summary>
        public static Task ShowInvisibly(Window window)
        {
            new WindowInteropHelper(window).EnsureHandle();
            window.Hide();
            return window.Dispatcher.InvokeAsync(() => { }, DispatcherPriority.Loaded).Task;
        }
    }
}
