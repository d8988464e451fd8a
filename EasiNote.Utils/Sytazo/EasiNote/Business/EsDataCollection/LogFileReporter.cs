/*
 * Scans yesterday's log file, named by its date under Log.Folder, for lines containing "[ERROR]".
 * It reports how many there are together with the last such line. A missing file or a file with no
 * errors sends nothing.
 */
using System;
using System.IO;
using System.Linq;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.EsDataCollection
{
    /// <summary>
    /// 上报前一天日志中的错误
    /// </summary>
    public static class LogFileReporter
    {
        /// <summary>
        /// 前一天的日志有错误时，上报错误的条数与最后一条
        /// </summary>
        public static void ReportLastError()
        {
            var file = Path.Combine(Log.Folder, $"{DateTime.Now.AddDays(-1):yyyy-MM-dd}.log");
            if (!File.Exists(file))
            {
                return;
            }

            var errors = File.ReadLines(file).Where(line => line.Contains("[ERROR]", StringComparison.Ordinal)).ToList();
            if (errors.Count > 0)
            {
                // For example, three error lines are reported as "3: " followed by the third line.
                // errors[^1] cannot throw here because Count is above zero.
                EN.CollectionEs?.Business.Report("Log", "Log_Errors", "", ErrorLevel.Error, $"{errors.Count}: {errors[^1]}");
            }
        }
    }
}
