/*
 * A timer polls the number of connected client ids once a minute on a thread-pool thread and logs
 * each new peak. The timer and the peak are static, shared by the whole process.
 */
using System;
using System.Threading;
using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.WindowExtension
{
    /// <summary>
    /// 统计同时打开的 Shell 窗口（连接 Cloud 的 Shell）数，每分钟看一次，个数超过之前最多的时记录
    /// </summary>
    public static class TabWindowCounter
    {
        private static Timer? _timer;
        private static int _maxCount;

        public static void StartCounter()
        {
            // ??= makes repeat calls do nothing. TimeSpan.Zero runs the first count at once.
            _timer ??= new Timer(_ => Count(), null, TimeSpan.Zero, TimeSpan.FromMinutes(1));
        }

        private static void Count()
        {
            var count = ServerProxy.Instance.ClientIds.Count;
            // The comparison is strictly greater and the peak starts at 0, so zero clients or a
            // repeat of the same count logs nothing.
            if (count > _maxCount)
            {
                _maxCount = count;
                Log.Info($"[TabWindowCounter] {count} Shell windows are open at once.");
            }
        }
    }
}
