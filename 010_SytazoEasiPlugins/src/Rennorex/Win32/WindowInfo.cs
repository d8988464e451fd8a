/*
 * Holds an immutable snapshot of one window, with its handle, class name, title, visibility and
 * screen-relative bounds all set once by the constructor, and works out whether the window is
 * minimized from those bounds.
 */
using System.Drawing;

using WindowHandle = System.IntPtr;

namespace Rennorex.Win32
{
    public readonly struct WindowInfo
    {
        public WindowInfo(nint hWnd, string className, string title, bool isVisible, Rectangle bounds)
        {
            Hwnd = hWnd;
            ClassName = className;
            Title = title;
            IsVisible = isVisible;
            Bounds = bounds;
        }

        /// <summary>
        ///     窗口句柄。
        /// </summary>
        public WindowHandle Hwnd { get; }

        /// <summary>
        ///     窗口所属的类名。
        /// </summary>
        public string ClassName { get; }

        /// <summary>
        ///     窗口的标题（如果没有标题，一般指的就是可见的文本）。
        /// </summary>
        public string Title { get; }

        /// <summary>
        ///     窗口是否可见，即是否不是隐藏窗口。
        /// </summary>
        public bool IsVisible { get; }

        /// <summary>
        ///     窗口的矩形（坐标起始点为屏幕左上角）。
        /// </summary>
        public Rectangle Bounds { get; }

        /// <summary>
        /// True only when Left and Top are both exactly -32000. A window at -32000 on just one axis
        /// reports false.
        /// </summary>
        public bool IsMinimized => Bounds is { Left: -32000, Top: -32000 };
    }
}
