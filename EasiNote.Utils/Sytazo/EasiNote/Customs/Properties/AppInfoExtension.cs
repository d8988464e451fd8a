/*
 * Turns the application version string into an integer key by parsing its last dot-separated
 * segment.
 */
using System;
using System.Globalization;

namespace Sytazo.EasiNote.Customs.Properties
{
    /// <summary>
    /// 程序版本的比较
    /// </summary>
    public static class AppInfoExtension
    {
        /// <summary>
        /// 版本号的最后一段（构建号），如 "5.2.4.1234" 为 1234；命令行 --MinVersion 与它比较
        /// </summary>
        public static int GetAppVersionKey()
        {
            // A version with no dots splits into one part, so the whole string is parsed.
            var parts = EN.Info.Version.Split('.');
            // A non-numeric or overflowing last part, such as "5.2.4.beta", yields 0 instead of
            // throwing.
            return int.TryParse(parts[parts.Length - 1], NumberStyles.Integer, CultureInfo.InvariantCulture, out var key) ? key : 0;
        }
    }
}
