/*
 * Runs a load action and turns any exception into a log entry and an error report tagged with the
 * source. Each failure also adds one to a count shared by all instances, which Report later sends
 * as a single total. The caller cannot tell from Invoke whether the action failed.
 */
using System;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.BizDataCollection
{
    /// <summary>
    /// 执行加载存储信息的操作；失败时记下日志并上报，不让异常打断启动
    /// </summary>
    public class SaveInfoLoaderExceptionReporter
    {
        private readonly string _source;

        public SaveInfoLoaderExceptionReporter(string source)
        {
            _source = source;
        }

        private static int _failureCount;

        /// <summary>
        /// 上报启动以来加载存储信息失败的次数（延迟任务中调用）
        /// </summary>
        public static void Report()
        {
            if (_failureCount > 0)
            {
                EN.CollectionEs?.Business.Report("SaveInfoLoader", "LoadFailed", "", ErrorLevel.Error, _failureCount.ToString(System.Globalization.CultureInfo.InvariantCulture));
            }
        }

        public void Invoke(Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                // Interlocked is used because instances may run on different threads. The count is
                // never reset, so a second Report call sends the same running total, e.g. "3".
                System.Threading.Interlocked.Increment(ref _failureCount);
                Log.Error($"[{_source}] 加载存储信息失败", e);
                EN.CollectionEs?.Business.Report(_source, "SaveInfoLoader", e, "加载存储信息失败", ErrorLevel.Error);
            }
        }
    }
}
