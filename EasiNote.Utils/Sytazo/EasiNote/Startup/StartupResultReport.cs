using System.Collections.Generic;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Startup
{
    /// <summary>
    /// 一次启动的结果：运行过的任务名 → 它的线程、开始时间与耗时
    /// </summary>
    public class StartupResultReport : Dictionary<string, StartupResultItem>
    {
        private readonly IReadOnlyList<IStartupTaskWrapper> _tasks;

        public StartupResultReport(IReadOnlyList<IStartupTaskWrapper> tasks)
        {
            _tasks = tasks;
        }

        /// <summary>
        /// 依赖图中的所有结点，按运行的顺序
        /// </summary>
        public IReadOnlyList<IStartupTaskWrapper> GetStartupTasks() => _tasks;
    }

    /// <summary>
    /// 一个启动任务的运行结果
    /// </summary>
    public class StartupResultItem
    {
        public StartupResultItem(string taskName, string threadName, long startTime, long elapsedTime)
        {
            TaskName = taskName;
            ThreadName = threadName;
            StartTime = startTime;
            ElapsedTime = elapsedTime;
        }

        public string TaskName { get; }

        /// <summary>
        /// 开始运行时的托管线程 Id；"1" 是主线程
        /// </summary>
        public string ThreadName { get; }

        /// <summary>
        /// 从启动开始到此任务开始的 <see cref="System.Diagnostics.Stopwatch"/> 计时单位数
        /// </summary>
        public long StartTime { get; }

        /// <summary>
        /// 此任务运行的 <see cref="System.Diagnostics.Stopwatch"/> 计时单位数
        /// </summary>
        public long ElapsedTime { get; }
    }
}
