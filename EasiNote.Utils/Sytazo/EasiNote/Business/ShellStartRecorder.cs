/*
 * Names the Shell start-up stages and records each one into a single shared PerformanceRecorder
 * called ShellStart, logging the elapsed milliseconds as it goes. Record accepts stages in any
 * order, including repeats.
 */
using System;
using System.Diagnostics;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// Shell 进程启动的各步骤
    /// </summary>
    public enum ShellStartRecordStep
    {
        Begin,
        ApplicationConstructed,
        ApplicationStarting,
        BizApiInstanceStart,
        BizApiInstanceCompleted,
        Launched,
    }

    /// <summary>
    /// 记录 Shell 进程启动到达各步骤的时间（自进程启动起的毫秒数）
    /// </summary>
    public static class ShellStartRecorder
    {
        /// <summary>
        /// Step names come from ToString, so renaming an enum member changes the name that is
        /// logged and reported.
        /// </summary>
        public static void Record(ShellStartRecordStep step) =>
            Log.Info($"[ShellStart] {step} {Recorder.Record(step.ToString()):F0} ms");

        /// <summary>
        /// 记下的启动步骤
        /// </summary>
        public static PerformanceRecorder Recorder { get; } = new PerformanceRecorder("ShellStart");

        public static void Print(bool isDllDetail = false) => Recorder.Print(isDllDetail);
    }
}
