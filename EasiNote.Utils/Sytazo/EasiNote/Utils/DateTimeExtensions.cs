using System;

namespace Sytazo.EasiNote.Utils
{
    public static class DateTimeExtensions
    {
        /// <summary>
        /// Unix 时间戳（自 1970-01-01 UTC 起的秒数）
        /// </summary>
        public static long ToTimeStamp(this DateTime time) => new DateTimeOffset(time.ToUniversalTime()).ToUnixTimeSeconds();
    }
}
