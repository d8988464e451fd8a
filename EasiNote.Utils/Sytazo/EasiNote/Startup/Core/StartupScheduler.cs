namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 启动任务在哪个线程上运行：<see cref="YieldLast"/>、<see cref="MainThread"/>、<see cref="UIThread"/>、
    /// <see cref="Foreground"/> 与 <see cref="ForegroundExecutor"/> 在主线程（UI 调度器）上，其余在线程池上
    /// </summary>
    public enum StartupScheduler
    {
        Unknown,
        Default,
        YieldLast,
        MainThread,
        UIThread,
        Foreground,
        ForegroundExecutor,
        CurrentThread,
        Background,
        BackgroundThread,
        Asynchronous,
        AfterTasksCompleted,
        BeforeTasksStarted,
        Inside,
    }
}
