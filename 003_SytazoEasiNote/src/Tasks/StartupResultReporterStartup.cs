/*
 * Registers, after container startup and before the core UI, a factory that builds a reporter for
 * startup results. The reporter holds a single report plus chained callbacks. Callbacks registered
 * before Report are called when the report arrives; callbacks registered afterwards are called at
 * once with the stored report. The chain is cleared after each call, so every receiver runs at
 * most once.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.Startup;
using Sytazo.EasiNote.Startup.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(
        Categories = StartupCategory.HardwareDetector,
        BeforeTasks = nameof(StartupTaskName.CoreUI),
        AfterTasks = nameof(StartupTaskName.ContainerStartup),
        CriticalLevel = StartupCriticalLevel.Critical)]
    internal sealed class StartupResultReporterStartup : StartupTask
    {
        /// <summary>
        /// Only a factory is registered here; no work runs in this task, so an already completed
        /// task is returned.
        /// </summary>
        protected override Task RunAsync(IStartupContext context)
        {
            // 初始化业务库组件服务
            Container.Current.Set<IStartupResultReporter>(() => new PrivateStartupResultReporter());
            return Task.CompletedTask;
        }

        private sealed class PrivateStartupResultReporter : IStartupResultReporter
        {
            // 用来保存启动帧的行为的回调函数。如果已经有启动报告了，那么此回调应当立即调用，否则后续调用上报告时进行调用。
            // 但是因为考虑性能，上报过后，这个脚本来做缓存的回调函数都会消失，尽量不去残留没用的内存变量。
            private StartupResultReporterReceiver? _reporter;
            // 保存启动帧的报告
            private StartupResultReport? _report;

            /// <summary>
            /// Wraps the tuple-style callback so the report becomes a task list and a
            /// key-to-(thread name, start time, elapsed time) dictionary, built only when
            /// delivered.
            /// </summary>
            public void RegisterReporter(Action<IReadOnlyList<IStartupTaskWrapper>, IDictionary<string, (string, long, long)>> startupReporter)
            {
                RegisterReporter(report => startupReporter(report.GetStartupTasks(),
                    report.ToDictionary(x => x.Key, x => (x.Value.ThreadName, x.Value.StartTime, x.Value.ElapsedTime))));
            }

            public void RegisterReporter(StartupResultReporterReceiver reporter)
            {
                // Receivers are chained into one multicast delegate and are called in the order
                // they registered.
                _reporter += reporter;
                if (_report is { } report)
                {
                    try
                    {
                        // If a receiver throws, later receivers in the chain are skipped and the
                        // exception reaches whoever registered it.
                        _reporter?.Invoke(report);
                    }
                    finally
                    {
                        _reporter = null;
                    }
                }
            }

            public void Report(StartupResultReport report)
            {
                // The report is kept so that receivers registering later still get it.
                _report = report;
                try
                {
                    _reporter?.Invoke(report);
                }
                finally
                {
                    // Clearing the chain releases the receivers; a repeated Report reaches only
                    // receivers registered since.
                    _reporter = null;
                }
            }
        }
    }
}
