// Stand-in for the Myou crash-reporting SDK, which cannot be had here: it keeps what the program hands it,
// collects no crash and uploads nothing.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Sytazo.IO;

namespace Myou
{
    /// <summary>
    /// 崩溃收集服务
    /// </summary>
    public static class MyouService
    {
        private static Func<string>? _errorSummaryGetter;

        /// <summary>
        /// 收集到崩溃时发生（此替身从不发生）
        /// </summary>
        public static event EventHandler<CrashEventArgs>? Crashed;

        public static void Init(string productName, string version, string appKey, string monitorKey, bool enabled)
        {
            Log.Info($"[Myou] {productName} {version} would report crashes here; the crash service is not available.");
        }

        /// <summary>
        /// 崩溃时附在报告中的运行时摘要
        /// </summary>
        public static void SetErrorSummaryGetter(Func<string> getter) => _errorSummaryGetter = getter;

        /// <summary>
        /// 上传缓存的崩溃数据：没有缓存
        /// </summary>
        public static Task PostCacheDataAsync() => Task.CompletedTask;
    }

    public class CrashEventArgs : EventArgs
    {
        public List<string>? CrashInfoList { get; init; }
    }
}
