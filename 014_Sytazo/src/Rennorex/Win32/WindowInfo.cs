using System;
using System.Drawing;

namespace Rennorex.Win32
{
    /// <summary>
    /// 表示一个窗体的相关信息。
    /// </summary>
    public readonly struct WindowInfo
    {
        /// <summary>
        /// 使用窗口句柄初始化 <see cref="WindowInfo"/> 类的新实例。
        /// </summary>
        /// <param name="hWnd">窗口句柄。</param>
        /// <param name="className">窗口类名。</param>
        /// <param name="title">窗口标题。</param>
        /// <param name="isVisible">窗口是否可见。</param>
        /// <param name="bounds">窗口边界。</param>
        public WindowInfo(IntPtr hWnd, string className, string title, bool isVisible, Rectangle bounds)
        {
            // Nothing is validated here, so className and title may be null. IsMinimized is
            // derived from Bounds alone: it is true only when both Left and Top are -32000, the
            // position Windows gives a minimized top-level window.
            Hwnd = hWnd;
            ClassName = className;
            Title = title;
            IsVisible = isVisible;
            Bounds = bounds;
        }

        /// <summary>
        /// 获取窗口的句柄。
        /// </summary>
        public IntPtr Hwnd { get; }

        /// <summary>
        /// 获取窗口类名
        /// </summary>
        public string ClassName { get; }

        /// <summary>
        /// 获取窗口标题，只有存在标题的窗口才有标题。
        /// </summary>
        public string Title { get; }

        /// <summary>
        /// 获取窗口是否可见。
        /// </summary>
        public bool IsVisible { get; }

        /// <summary>
        /// 获取窗口是否被最小化到任务栏上。
        /// </summary>
        public bool IsMinimized => Bounds.Left == -32000 && Bounds.Top == -32000;

        /// <summary>
        /// 获取窗口当前的矩形区域。
        /// </summary>
        public Rectangle Bounds { get; }
    }
}
