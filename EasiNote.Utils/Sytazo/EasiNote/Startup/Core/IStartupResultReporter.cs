using System;
using System.Collections.Generic;

namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 接收启动结果报告
    /// </summary>
    public delegate void StartupResultReporterReceiver(StartupResultReport report);

    /// <summary>
    /// 启动结果的报告者：<see cref="StartupManager"/> 在启动完成时把报告交给容器中登记的报告者
    /// </summary>
    public interface IStartupResultReporter
    {
        /// <summary>
        /// 接收各任务与 任务名 → (线程名, 开始时间, 耗时)
        /// </summary>
        void RegisterReporter(Action<IReadOnlyList<IStartupTaskWrapper>, IDictionary<string, (string, long, long)>> startupReporter);

        void RegisterReporter(StartupResultReporterReceiver reporter);

        void Report(StartupResultReport report);
    }

    /// <summary>
    /// 启动依赖图中的一个结点
    /// </summary>
    public interface IStartupTaskWrapper
    {
        string TaskName { get; }
    }
}
