/*
 * Detects double clicks using a time and position kept in static fields shared by all callers. A
 * click counts when it comes within 500 ms and 30 units on each axis of the last recorded click.
 */
using System;
using System.Windows;

namespace Sytazo.Mindly
{
    /// <summary>
    /// 提供 System.Windows.Point 类的扩展方法。
    /// </summary>
    public static class PointExtension
    {
        static DateTime PreClickTime;
        static Point PrePosition;
        /// <summary>
        /// 判断该点是否为双击
        /// </summary>
        /// <param name="point">该位置</param>
        /// <param name="timeSpan"></param>
        /// <returns></returns>
        public static bool IsDoubleClick(this Point point, DateTime timeSpan)
        {
            // Only non-double clicks are recorded, so a click after a double is still compared
            // with the first.
            if ((timeSpan - PreClickTime).TotalMilliseconds < 500 && Math.Abs(point.X - PrePosition.X) < 30 && Math.Abs(point.Y - PrePosition.Y) < 30)
            {
                return true;
            }
            else
            {
                PreClickTime = timeSpan;
                PrePosition = point;
                return false;
            }
        }
    }
}
