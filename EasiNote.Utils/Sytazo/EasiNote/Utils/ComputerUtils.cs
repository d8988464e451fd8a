using System.Diagnostics;

namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 本程序占用的计算机资源
    /// </summary>
    public static class ComputerUtils
    {
        /// <summary>
        /// 本进程的 CPU 占用（百分比，0-100）：取 200 毫秒内的处理器时间除以所有核的时间
        /// </summary>
        public static float CpuCost
        {
            // Blocks the caller for about 200 ms, so do not read it on the UI thread.
            get
            {
                using var process = Process.GetCurrentProcess();
                var start = process.TotalProcessorTime;
                var watch = Stopwatch.StartNew();
                Thread.Sleep(200);
                process.Refresh();
                var used = (process.TotalProcessorTime - start).TotalMilliseconds;
                // Example: 400 ms of CPU over 200 ms on 4 cores → 400 / (200 × 4) × 100 = 50.
                return (float)(used / (watch.Elapsed.TotalMilliseconds * Environment.ProcessorCount) * 100);
            }
        }

        /// <summary>
        /// 本进程占用的内存（MB）
        /// </summary>
        public static float RamCost
        {
            get
            {
                using var process = Process.GetCurrentProcess();
                // Working set in bytes divided by 1024 twice, e.g. 104857600 → 100.
                return process.WorkingSet64 / 1024f / 1024f;
            }
        }
    }
}
