/*
 * String constants for naming graph nodes in attributes and manager calls. Values written with and
 * without the Startup suffix reach the same node once BuildGraph normalizes them. Names given to
 * UseCriticalNodes, or as AddCriticalNodes' node argument, are used exactly as written.
 */
namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 启动依赖图中虚拟结点的名称（不对应启动任务的排序点）
    /// </summary>
    public static class StartupEventTasks
    {
        /// <summary>
        /// Equal to StartupTask.TaskNames_CoreCollection, so both constants name one node.
        /// </summary>
        public const string Foundation = "Foundation";
        public const string UI = "UI";
        public const string AppReady = "AppReady";
        public const string StartupCompleted = "StartupCompleted";
    }

    /// <summary>
    /// 启动任务的类名，用于在特性中引用其他程序集或命名空间的任务
    /// </summary>
    public static class StartupTaskType
    {
        public const string AccountServiceStartup = nameof(AccountServiceStartup);
        public const string AppLifeCycleStartup = nameof(AppLifeCycleStartup);
        public const string AssemblyApiStartup = nameof(AssemblyApiStartup);
        public const string ENBasicInfoStartup = nameof(ENBasicInfoStartup);
        public const string IPCLinkInitializeStartup = nameof(IPCLinkInitializeStartup);
    }

    /// <summary>
    /// 以 nameof 引用的启动结点名称
    /// </summary>
    public static class StartupTaskName
    {
        public const string ContainerStartup = nameof(ContainerStartup);
        /// <summary>
        /// Same value as StartupTaskInfo.CoreUI; either constant names the same node.
        /// </summary>
        public const string CoreUI = nameof(CoreUI);
    }

    /// <summary>
    /// 以 nameof 引用的启动结点名称
    /// </summary>
    public static class StartupTaskInfo
    {
        public const string CefBrowserAsyncStartup = nameof(CefBrowserAsyncStartup);
        public const string ConfigurationStartup = nameof(ConfigurationStartup);
        /// <summary>
        /// A duplicate of StartupTaskName.CoreUI with the same value.
        /// </summary>
        public const string CoreUI = nameof(CoreUI);
    }
}
