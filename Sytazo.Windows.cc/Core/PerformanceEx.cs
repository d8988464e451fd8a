using System;
using System.Diagnostics;
using Sytazo.IO;

namespace Sytazo.Core
{
    /// <summary>
    /// 性能打点：记录到达一个点时自进程启动起的毫秒数
    /// </summary>
    public static class PerformanceEx
    {
        public static void TryRecord(string name)
        {
            try
            {
                Log.Info($"[Performance] {name} {(DateTime.Now - Process.GetCurrentProcess().StartTime).TotalMilliseconds:F0} ms");
            }
            catch (InvalidOperationException)
            {
                // The process start time cannot be read; the mark is skipped.
            }
        }
    }
}
