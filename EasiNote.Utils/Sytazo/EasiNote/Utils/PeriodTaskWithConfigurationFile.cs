using System;
using System.Globalization;
using Sytazo.Configurations;

namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 按周期运行的任务：上次运行的时间记在配置中，距上次运行不到一个周期时不运行
    /// </summary>
    public static class PeriodTaskWithConfigurationFile
    {
        private const string Section = "PeriodTask.";

        /// <summary>
        /// 距上次运行名为 <paramref name="key"/> 的任务已有 <paramref name="period"/> 时运行 <paramref name="action"/>，并记下这次运行的时间
        /// </summary>
        public static void Run(this IAppConfigurator configurator, string key, TimeSpan period, Action action)
        {
            var last = configurator.Default[Section + key];
            // UTC ticks in the invariant culture read back the same on any locale. A missing or
            // unreadable value runs the task. Example: period of 1 day, last run 23 hours ago →
            // skipped.
            if (long.TryParse(last, NumberStyles.Integer, CultureInfo.InvariantCulture, out var ticks)
                && DateTime.UtcNow - new DateTime(ticks, DateTimeKind.Utc) < period)
            {
                return;
            }

            // Saved before action runs, so an action that throws still waits a full period.
            configurator.Default[Section + key] = DateTime.UtcNow.Ticks.ToString(CultureInfo.InvariantCulture);
            action();
        }

        /// <summary>
        /// 清除名为 <paramref name="key"/> 的任务的运行记录，使它下次一定运行
        /// </summary>
        public static void CleanRunConfiguration(IAppConfigurator configurator, string key)
        {
            // Null fails TryParse, so the next Run executes.
            configurator.Default[Section + key] = null!;
        }
    }
}
