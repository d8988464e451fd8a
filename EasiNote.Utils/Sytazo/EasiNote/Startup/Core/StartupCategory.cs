using System;

namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 启动任务属于哪些启动。一个任务的类别是需要它的启动的集合：
    /// <see cref="Edit"/> 与 <see cref="Display"/> 是 Shell 进程的两种启动，<see cref="Api"/> 是 Cloud 进程的启动
    /// </summary>
    [Flags]
    public enum StartupCategory
    {
        None = 0,

        /// <summary>
        /// Shell 以编辑（备课）启动
        /// </summary>
        Edit = 1 << 0,

        /// <summary>
        /// Shell 以授课启动
        /// </summary>
        Display = 1 << 1,

        /// <summary>
        /// Shell 进程的两种启动都需要；启动任务特性的默认类别
        /// </summary>
        Shell = Edit | Display,

        /// <summary>
        /// Cloud（托盘）进程的启动
        /// </summary>
        Api = 1 << 2,

        /// <summary>
        /// Shell 与 Cloud 两个进程都需要
        /// </summary>
        AssemblyApi = Shell | Api,

        ShellAll = Shell,

        // The task classes' own attributes also use the names below. At run time the categories
        // come from the Telescope export, which uses only the names above.
        App = 1 << 3,
        Application = 1 << 4,
        AuthorizationVerificationOnStartup = 1 << 5,
        Core = 1 << 6,
        CrossUI = 1 << 7,
        DataLoad = 1 << 8,
        Define = 1 << 9,
        Domain = 1 << 10,
        ENIpcInit = 1 << 11,
        ENIpcReady = 1 << 12,
        ENLog = 1 << 13,
        ENResource = 1 << 14,
        EasiNote = 1 << 15,
        Essential = 1 << 16,
        Extension = 1 << 17,
        HardwareDetector = 1 << 18,
        InitThirdPart = 1 << 19,
        Kernel = 1 << 20,
        MainWindow = 1 << 21,
        MyouAndAnalytics = 1 << 22,
        PptxToEnbx = 1 << 23,
        ScreenplayAssistant = 1 << 24,
        Startup = 1 << 25,
        StartupThird = 1 << 26,
        UI = 1 << 27,
        Ui = UI,
        WindowActivated = 1 << 28,
    }
}
