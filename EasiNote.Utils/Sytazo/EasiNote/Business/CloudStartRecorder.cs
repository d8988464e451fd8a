/*
 * Names the Cloud startup steps in order and logs, for each step reached, the value
 * PerformanceRecorder.Record returns for it. A second recorder tracks editing-window steps until
 * StopRecord is called.
 */
using System;
using System.Diagnostics;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// Cloud 进程启动的各步骤
    /// </summary>
    public enum CloudStartRecordStep
    {
        Begin,
        ApplicationConstructing,
        ApplicationConstructed,
        ApplicationStarting,
        NotifyIconFinished,
        EnApiStarting,
        EnApiFinished,
        CoreExtensionLoaded,
        ServerModelLoaded,
        AuthStart,
        AuthEnd,
        StartingUi,
        Launched,
    }

    /// <summary>
    /// 记录 Cloud 进程启动到达各步骤的时间（自进程启动起的毫秒数）
    /// </summary>
    public static class CloudStartRecorder
    {
        /// <summary>
        /// F0 prints that value without decimals, e.g. 1234.6 as 1235. The step name comes from
        /// ToString, so renaming an enum member changes the log text.
        /// </summary>
        public static void Record(CloudStartRecordStep step) =>
            Log.Info($"[CloudStart] {step} {Recorder.Record(step.ToString()):F0} ms");

        /// <summary>
        /// 记下的启动步骤
        /// </summary>
        public static PerformanceRecorder Recorder { get; } = new PerformanceRecorder("CloudStart");

        public static void Print(bool isDllDetail = false) => Recorder.Print(isDllDetail);
    }

    /// <summary>
    /// 记录 Cloud 打开编辑窗口的各步骤，延迟任务上报后停止
    /// </summary>
    public static class CloudEditingWindowRecorder
    {
        public static PerformanceRecorder Recorder { get; } = new PerformanceRecorder("CloudEditingWindow");

        /// <summary>
        /// 是否还在记录
        /// </summary>
        public static bool IsRecording { get; private set; } = true;

        /// <summary>
        /// Only clears the flag; nothing here sets it back to true or checks it before recording.
        /// </summary>
        public static void StopRecord() => IsRecording = false;

        public static void Print() => Recorder.Print();
    }
}
