/*
 * Switches a window to borderless, non-resizable and maximized, and back, remembering each
 * window's prior style, resize mode and state. An entry in the table marks a window as full
 * screen: StartFullScreen adds one and EndFullScreen removes it, so repeated calls to either one
 * are ignored.
 */
using System.Runtime.CompilerServices;
using System.Windows;

namespace Sytazo.Windows.Shell
{
    /// <summary>
    /// 让窗口铺满它所在的屏幕，或者恢复原来的样式和大小
    /// </summary>
    public static class FullScreenHelper
    {
        /// <summary>
        /// A ConditionalWeakTable does not keep the window alive, so the entry of a window
        /// collected while full screen goes with it.
        /// </summary>
        private static readonly ConditionalWeakTable<Window, WindowState> States = new ConditionalWeakTable<Window, WindowState>();

        /// <summary>
        /// 无边框、最大化；已经全屏时什么也不做
        /// </summary>
        public static void StartFullScreen(Window window)
        {
            if (States.TryGetValue(window, out _)) return;
            States.Add(window, new WindowState(window.WindowStyle, window.ResizeMode, window.WindowState));
            window.WindowStyle = WindowStyle.None;
            window.ResizeMode = ResizeMode.NoResize;
            window.WindowState = System.Windows.WindowState.Maximized;
        }

        /// <summary>
        /// 恢复全屏前的样式和状态；不在全屏时什么也不做
        /// </summary>
        public static void EndFullScreen(Window window)
        {
            if (!States.TryGetValue(window, out var state)) return;
            States.Remove(window);
            window.WindowState = state.State;
            window.ResizeMode = state.ResizeMode;
            window.WindowStyle = state.Style;
        }

        private sealed record WindowState(WindowStyle Style, ResizeMode ResizeMode, System.Windows.WindowState State);
    }
}
