/*
 * Holds one session's UI stall totals, and derives the session length, the stall rate and whether
 * the session is worth reporting.
 */
using System;

namespace Sytazo.EasiNote.Tasks
{
    /// <summary>
    /// FrozenTimeRate is a fraction, not a percentage: 30 s frozen in a 10-minute session gives
    /// 30000 / 600000 = 0.05. It is -1 when the start is not before the end.
    /// </summary>
    internal class UIFrozenStatistics
    {
        /// <summary>
        /// 卡 UI 的次数
        /// </summary>
        public int FrozenCount { get; set; }

        /// <summary>
        /// 卡 UI 的时长
        /// </summary>
        public TimeSpan FrozenTimespan { get; set; } = TimeSpan.Zero;

        /// <summary>
        /// 启动时间
        /// </summary>
        public DateTime SessionBeginTime { get; set; } = DateTime.MaxValue;

        /// <summary>
        /// 关闭时间
        /// </summary>
        public DateTime SessionEndTime { get; set; } = DateTime.MinValue;

        /// <summary>
        /// 会话的存活时长
        /// </summary>
        public TimeSpan SessionLiveTime => SessionEndTime - SessionBeginTime;

        /// <summary>
        /// 卡 UI 的占比，以会话时长为基准
        /// </summary>
        public double FrozenTimeRate => SessionBeginTime < SessionEndTime
                                            ? FrozenTimespan.TotalMilliseconds / (SessionEndTime - SessionBeginTime).TotalMilliseconds
                                            : -1;

        /// <summary>
        /// UI 有发生过激活
        /// </summary>
        public bool IsUiActive { get; set; }

        /// <summary>
        /// A session counts only if a window became active and it ran at least one minute. The
        /// MaxValue/MinValue defaults make an unset start or end fail the order check.
        /// </summary>
        public bool IsValid
        {
            get
            {
                if (!IsUiActive)
                {
                    return false;
                }
                if (SessionBeginTime >= SessionEndTime)
                {
                    return false;
                }
                if (SessionEndTime - SessionBeginTime < TimeSpan.FromMinutes(1))
                {
                    return false;
                }
                return true;
            }
        }
    }
}
