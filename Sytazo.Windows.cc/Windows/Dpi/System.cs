using System;
using System.Runtime.InteropServices;

namespace Sytazo.Windows.Dpi
{
    /// <summary>
    /// 系统 DPI（主显示器的 DPI，程序启动时的系统设置）
    /// </summary>
    public static class System
    {
        private const int LogPixelsX = 88;

        /// <summary>
        /// 水平方向的缩放倍数，如 150% 为 1.5
        /// </summary>
        public static double FactorX { get; } = ReadFactorX();

        private static double ReadFactorX()
        {
            var hdc = GetDC(IntPtr.Zero);
            try
            {
                return GetDeviceCaps(hdc, LogPixelsX) / 96.0;
            }
            finally
            {
                ReleaseDC(IntPtr.Zero, hdc);
            }
        }

        [DllImport("user32.dll")]
        private static extern IntPtr GetDC(IntPtr hwnd);

        [DllImport("user32.dll")]
        private static extern int ReleaseDC(IntPtr hwnd, IntPtr hdc);

        [DllImport("gdi32.dll")]
        private static extern int GetDeviceCaps(IntPtr hdc, int index);
    }
}
