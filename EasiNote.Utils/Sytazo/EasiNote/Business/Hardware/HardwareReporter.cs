/*
 * Sends one business report with the processor count, the GC's total available memory in whole
 * megabytes, and whether the device is an IWB. Nothing is sent when CollectionEs is null.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sytazo.EasiNote.Business.Hardware
{
    /// <summary>
    /// 上报本机硬件：处理器数、可用内存、是否会议平板
    /// </summary>
    public static class HardwareReporter
    {
        public static void ReportHardware() =>
            EN.CollectionEs?.Business.Report("Hardware", "Hardware_Info", "", ErrorLevel.Business, "", new Dictionary<string, string>
            {
                ["processor_count"] = Environment.ProcessorCount.ToString(CultureInfo.InvariantCulture),
                ["memory_mb"] = (GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / 1024 / 1024).ToString(CultureInfo.InvariantCulture),
                ["is_iwb"] = Utils.HardwareRecognizer.IsIwb.ToString(),
            });
    }
}
