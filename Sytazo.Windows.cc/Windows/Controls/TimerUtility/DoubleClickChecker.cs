using System;
using System.Windows;

namespace Sytazo.Windows.Controls.TimerUtility
{
    /// <summary>
    /// 触控等没有双击事件的输入的双击判断：两次按下相隔不超过 <see cref="Interval"/>，且位置相距不超过给定距离
    /// </summary>
    public static class DoubleClickChecker
    {
        /// <summary>
        /// 两次按下的最长间隔
        /// </summary>
        private static readonly TimeSpan Interval = TimeSpan.FromMilliseconds(500);

        private static DateTime _lastTime = DateTime.MinValue;
        private static Point _lastPosition;

        /// <summary>
        /// 记录这次按下，返回它与上一次按下是否构成双击；构成双击后重新开始计数
        /// </summary>
        public static bool IsDoubleClick(Point position, double maxDistance)
        {
            var now = DateTime.Now;
            var isDoubleClick = now - _lastTime <= Interval && (position - _lastPosition).Length <= maxDistance;
            _lastTime = isDoubleClick ? DateTime.MinValue : now;
            _lastPosition = position;
            return isDoubleClick;
        }
    }
}
