/*
 * Reads and writes a window's style values through user32, choosing the pointer-sized entry points
 * when IntPtr.Size is 8 and the 32-bit ones otherwise, checked on every call. Callers pass a
 * GetWindowLongFields index for the style or extended style, combine WindowStyles bits with the
 * value they read, and write it back. SetWindowLongPtr hands back the previous value.
 * AllowSetForegroundWindow is passed straight to user32.
 */
using System;
using System.Runtime.InteropServices;

namespace Sytazo.Windows.Native.Win32
{
    /// <summary>
    /// user32.dll 中窗口样式的读写
    /// </summary>
    public static class User32
    {
        /// <summary>
        /// 读取窗口的长整型字段（如扩展样式）
        /// </summary>
        public static IntPtr GetWindowLongPtr(IntPtr hWnd, GetWindowLongFields nIndex) =>
            IntPtr.Size == 8 ? GetWindowLongPtr64(hWnd, nIndex) : new IntPtr(GetWindowLong32(hWnd, nIndex));

        /// <summary>
        /// 写入窗口的长整型字段，返回原来的值
        /// </summary>
        public static IntPtr SetWindowLongPtr(IntPtr hWnd, GetWindowLongFields nIndex, IntPtr dwNewLong) =>
            IntPtr.Size == 8
                ? SetWindowLongPtr64(hWnd, nIndex, dwNewLong)
                : new IntPtr(SetWindowLong32(hWnd, nIndex, dwNewLong.ToInt32()));

        /// <summary>
        /// 允许进程 <paramref name="dwProcessId"/> 把它的窗口设为前台窗口
        /// </summary>
        [DllImport("user32.dll", SetLastError = true)]
        public static extern bool AllowSetForegroundWindow(uint dwProcessId);

        /// <summary>
        /// The 64-bit user32 exports GetWindowLongPtrW but the 32-bit one does not, which is why
        /// the wrapper falls back to GetWindowLongW when IntPtr.Size is 4.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "GetWindowLongPtrW", SetLastError = true)]
        private static extern IntPtr GetWindowLongPtr64(IntPtr hWnd, GetWindowLongFields nIndex);

        [DllImport("user32.dll", EntryPoint = "GetWindowLongW", SetLastError = true)]
        private static extern int GetWindowLong32(IntPtr hWnd, GetWindowLongFields nIndex);

        [DllImport("user32.dll", EntryPoint = "SetWindowLongPtrW", SetLastError = true)]
        private static extern IntPtr SetWindowLongPtr64(IntPtr hWnd, GetWindowLongFields nIndex, IntPtr dwNewLong);

        /// <summary>
        /// Used only in a 32-bit process, where IntPtr is 4 bytes, so narrowing the new value with
        /// ToInt32 loses nothing.
        /// </summary>
        [DllImport("user32.dll", EntryPoint = "SetWindowLongW", SetLastError = true)]
        private static extern int SetWindowLong32(IntPtr hWnd, GetWindowLongFields nIndex, int dwNewLong);
    }

    /// <summary>
    /// GetWindowLong 的字段
    /// </summary>
    public enum GetWindowLongFields
    {
        /// <summary>
        /// 扩展窗口样式
        /// </summary>
        GWL_EXSTYLE = -20,

        /// <summary>
        /// 窗口样式
        /// </summary>
        GWL_STYLE = -16,
    }

    /// <summary>
    /// 窗口样式和扩展窗口样式
    /// </summary>
    [Flags]
    public enum WindowStyles : uint
    {
        /// <summary>
        /// 点击不激活窗口
        /// </summary>
        WS_EX_NOACTIVATE = 0x08000000,

        /// <summary>
        /// 标题栏上的最大化按钮
        /// </summary>
        WS_MAXIMIZEBOX = 0x00010000,
    }
}
