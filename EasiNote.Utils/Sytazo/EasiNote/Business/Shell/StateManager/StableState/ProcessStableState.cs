/*
 * Carries a process id and a custom startup mode as settable properties, so the data can go
 * through JSON. GetProcessStableState fills both from the current process and
 * CustomStartupModeData at the moment it is called.
 */
using System;
using Sytazo.EasiNote.Customs.FeatureControllers.EvidenceData;

namespace Sytazo.EasiNote.Business.Shell.StateManager.StableState
{
    /// <summary>
    /// 进程的稳定状态：广播给其它进程，让它们知道此进程所处的定制启动模式
    /// </summary>
    public class ProcessStableState
    {
        public int ProcessId { get; set; }

        public string CustomStartupMode { get; set; } = string.Empty;

        public static ProcessStableState GetProcessStableState() => new ProcessStableState
        {
            ProcessId = Environment.ProcessId,
            CustomStartupMode = CustomStartupModeData.CustomStartupMode,
        };
    }
}
