/*
 * Sequential layout keeps the four ints in the order Left, Top, Right, Bottom, which is the field
 * order of the Win32 RECT it mirrors.
 */
using System.Runtime.InteropServices;

namespace Sytazo.Windows.Native.Win32
{
    /// <summary>
    /// Win32 的 RECT：左上角与右下角的坐标
    /// </summary>
    [StructLayout(LayoutKind.Sequential)]
    public struct Rectangle
    {
        public int Left;
        public int Top;
        /// <summary>
        /// Right and Bottom are edge coordinates, not sizes; the width is Right minus Left.
        /// </summary>
        public int Right;
        public int Bottom;

        public Rectangle(int left, int top, int right, int bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }
    }
}
