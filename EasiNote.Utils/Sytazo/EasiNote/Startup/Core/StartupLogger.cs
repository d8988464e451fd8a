/*
 * Prefixes startup log lines and keeps per-task timing in Stopwatch ticks. RecordStart hands back
 * a timestamp that the caller keeps and passes to RecordEnd, which stores one entry per task name.
 * CreateReport copies those entries onto a report built over the node list it is given. The
 * dictionary is concurrent because RecordEnd runs on whichever thread a task happened to finish
 * on.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Sytazo.IO;

namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 记录启动过程：写日志，并记下每个任务的线程与耗时以生成 <see cref="StartupResultReport"/>
    /// </summary>
    public class StartupLogger
    {
        /// <summary>
        /// This is the zero point for every item's StartTime, taken when the logger is constructed
        /// rather than when a run begins.
        /// </summary>
        private readonly long _startTimestamp = Stopwatch.GetTimestamp();
        private readonly ConcurrentDictionary<string, StartupResultItem> _items = new ConcurrentDictionary<string, StartupResultItem>();

        internal void Info(string message) => Log.Info("[Startup] " + message);

        internal void Warn(string message) => Log.Warn("[Startup] " + message);

        internal void Error(string message, System.Exception exception) => Log.Error("[Startup] " + message, exception);

        /// <summary>
        /// 任务开始时调用；返回的时间戳交给 <see cref="RecordEnd"/>
        /// </summary>
        internal long RecordStart(string taskName)
        {
            Info($"{taskName} starts.");
            return Stopwatch.GetTimestamp();
        }

        internal void RecordEnd(string taskName, string threadName, long startTimestamp)
        {
            var now = Stopwatch.GetTimestamp();
            // The indexer assigns, so a second RecordEnd for the same name overwrites the first
            // entry.
            _items[taskName] = new StartupResultItem(taskName, threadName, startTimestamp - _startTimestamp, now - startTimestamp);
            // Integer ticks-to-milliseconds: 2,500,000 ticks at a frequency of 10,000,000 gives
            // 250 ms. Multiplying before dividing keeps durations under a second from truncating
            // to 0.
            Info($"{taskName} ends after {(now - startTimestamp) * 1000 / Stopwatch.Frequency} ms.");
        }

        internal StartupResultReport CreateReport(IReadOnlyList<IStartupTaskWrapper> tasks)
        {
            var report = new StartupResultReport(tasks);
            foreach (var item in _items)
            {
                report[item.Key] = item.Value;
            }

            return report;
        }

        /// <summary>
        /// The managed thread id as text, later stored as the item's thread name.
        /// </summary>
        internal static string CurrentThreadName => Thread.CurrentThread.ManagedThreadId.ToString();
    }
}
