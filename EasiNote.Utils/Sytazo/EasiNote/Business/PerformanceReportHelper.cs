/*
 * Throttles performance reports through counters in the default app config, forwards a recorder's
 * steps as performance log data, and tells whether an automated performance test is running.
 * ReportPerformanceLimit reads a count and a last-report time for each key. Only when both limits
 * allow does it update them and await the report.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 限制性能数据的上报：每种上报在配置中记下次数与上次的时间
    /// </summary>
    public static class PerformanceReportHelper
    {
        /// <summary>
        /// 名为 <paramref name="key"/> 的上报已不到 <paramref name="maxCount"/> 次、且距上次超过 <paramref name="minInterval"/> 毫秒时上报
        /// </summary>
        public static async Task ReportPerformanceLimit(string key, int maxCount, int minInterval, Func<Task> report)
        {
            var configs = EN.AppConfigs.Default;
            var countKey = $"PerformanceReport.{key}.Count";
            var timeKey = $"PerformanceReport.{key}.Last";
            // Missing or unparsable values parse as 0. A first report therefore sees a count of 0
            // and a last time of 0 ticks, which is far enough back to pass any interval.
            int.TryParse(configs[countKey], NumberStyles.Integer, CultureInfo.InvariantCulture, out var count);
            long.TryParse(configs[timeKey], NumberStyles.Integer, CultureInfo.InvariantCulture, out var last);
            var now = DateTime.UtcNow.Ticks;
            // Example with maxCount 3 and minInterval 60000: a call 30 s after the last report is
            // skipped. With count 2, a call 2 minutes later reports and stores 3, and every later
            // call is skipped.
            if (count >= maxCount || TimeSpan.FromTicks(now - last).TotalMilliseconds < minInterval)
            {
                return;
            }

            // The counters are written before the report runs, so a report that throws still uses
            // up one of the allowed reports.
            configs[countKey] = (count + 1).ToString(CultureInfo.InvariantCulture);
            configs[timeKey] = now.ToString(CultureInfo.InvariantCulture);
            await report().ConfigureAwait(false);
        }
    }

    /// <summary>
    /// 把记下的性能步骤上报
    /// </summary>
    public static class DataCollectionReporter
    {
        public static Task ReportPerformanceData(PerformanceRecorder recorder, bool isStartup, string prefix = "")
        {
            // Produces one data point per step: the recorder name with the prefix, the step name,
            // Startup or Running, and the milliseconds. Nothing is awaited, and a null
            // CollectionEs sends nothing.
            foreach (var (step, milliseconds) in recorder.Steps)
            {
                EN.CollectionEs?.Performance.Report(EsReporter.PerformanceRecordCategory.UserDefined, new DotNet.DataCollection.Model.LogData
                {
                    DataType1 = prefix + recorder.Name,
                    DataType2 = step,
                    DataType3 = isStartup ? "Startup" : "Running",
                    NumberValue = milliseconds,
                });
            }

            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// 自动性能测试：环境变量 EASINOTE_PERFORMANCE_TEST_FOLDER 指定输出文件夹时为自动性能测试
    /// </summary>
    public static class AutoPerformanceTestHelper
    {
        public static string AutoPerformanceTestFolder => Environment.GetEnvironmentVariable("EASINOTE_PERFORMANCE_TEST_FOLDER") ?? string.Empty;

        /// <summary>
        /// Any non-empty value of the variable turns the mode on, and the variable is read again on
        /// every access.
        /// </summary>
        public static bool IsPerformanceAutoTestMode => AutoPerformanceTestFolder.Length > 0;
    }
}
