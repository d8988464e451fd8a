/*
 * Defers low-priority work until the app is ready and hooks into the startup result report. Two
 * reporting actions run in list order on one background thread, with a two-second pause before
 * each. A callback registered with the startup result reporter sends one timing record per startup
 * task and then prints the task dependency graph. The performance action only stores the version
 * on the first start after a version change; on later starts it may report the recorded startup
 * steps. In both cases it then prints and resets the shared ShellStartRecorder.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.DotNet.DataCollection.Model;
using Sytazo.EasiNote.Business;
using static Sytazo.EasiNote.EN;
using Sytazo.EasiNote.EsReporter;
using Sytazo.EasiNote.Startup;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;

namespace Sytazo.EasiNote.Shell.Tasks
{
    [StartupTask(Categories = StartupCategory.ShellAll, AfterTasks = StartupEventTasks.AppReady,
        BeforeTasks = StartupEventTasks.StartupCompleted, CriticalLevel = StartupCriticalLevel.HigherThanNormal)]
    class DelayTaskStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // List order is run order: with the pause before each action, the first runs about 2 s
            // after the thread starts and the second about 4 s.
            StartDelayTask(new List<Action>
            {
                Business.BizDataCollection.SaveInfoLoaderExceptionReporter.Report,
                () => { ReportPerformanceData(); },
            });

            // The callback only runs when the reporter delivers a startup result report, so the
            // startup tasks that report covers are summarised there.
            Container.Current.Get<IStartupResultReporter>().RegisterReporter(OnStartupResultReported);

            return base.RunAsync(context);
        }

        private static void StartDelayTask(List<Action> actions)
        {
            new Thread(() =>
            {
                foreach (var action in actions)
                {
                    // The pause comes before each action rather than after, so even the first
                    // action is delayed.
                    Thread.Sleep(TimeSpan.FromSeconds(2));

                    // A throwing action is logged and the loop moves on to the next one instead of
                    // ending the thread.
                    try
                    {
                        action();
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex);
                    }
                }
            })
            {
                // Because the thread is a background thread, a pending sleep or action does not
                // keep the process alive when the app exits.
                Name = "DelayTaskThread",
                Priority = ThreadPriority.Lowest,
                IsBackground = true
            }.Start();
        }

        private static async void OnStartupResultReported(StartupResultReport report)
        {
            // 上报单个启动任务的数据，启动性能以端到端的耗时统计
            await PerformanceReportHelper.ReportPerformanceLimit("ShellStartup", maxCount: 24, minInterval: 1000,
                () =>
                {
                    var deviceType = HardwareRecognizer.IsIwb ? "IWB" : "PC";
                    // One trace id is shared by every record from this report, so the per-task
                    // entries of a single startup can be grouped together.
                    var traceId = Guid.NewGuid().ToString();
                    foreach (StartupResultItem value in report.Values)
                    {
                        // Only a thread name of exactly "1" counts as the UI thread; any other
                        // name, null included, is reported as a worker thread.
                        var threadType = string.Equals(value.ThreadName, "1", StringComparison.Ordinal)
                            ? "UIThread"
                            : "WorkThread";

                        // Stopwatch ticks are converted to milliseconds by dividing by ticks per
                        // millisecond; with a Frequency of 10,000,000, the divisor is 10,000 and
                        // 25,000,000 ticks become 2500.
                        var elapsedTime = value.ElapsedTime / (Stopwatch.Frequency / 1000);
                        CollectionEs.Performance.Report(PerformanceRecordCategory.UserDefined,
                            new LogData()
                            {
                                DataType1 = "ShellStartupTask",
                                DataType2 = value.TaskName,
                                DataType3 = threadType,
                                DataType7 = deviceType,
                                NumberValue = elapsedTime,
                                TraceId = traceId
                            });
                    }

                    return Task.CompletedTask;
                });

            // This runs after the rate-limited reporting has been awaited.
            new StartupTaskDependencyGraphOutputHelper("ShellStartupGraphNode").Print(report);
        }

        /// <summary>
        /// 性能数据入库，注意处理异常
        /// </summary>
        private async Task ReportPerformanceData()
        {
            // On the first start after a version change, only the new version is stored and no
            // timing is reported. This keeps that start out of the reported data.
            if (AppConfigs.Default["LastShellSoftwareStartRecordVersion"] != Info.Version)
            {
                AppConfigs.Default["LastShellSoftwareStartRecordVersion"] = Info.Version;
            }
            else
            {
                await PerformanceReportHelper.ReportPerformanceLimit("ShellSoftwareStart",
                        maxCount: 8, minInterval: 200,
                        () => DelayReport(""));
            }

            if (AutoPerformanceTestHelper.IsPerformanceAutoTestMode)
                ShellStartRecorder.Print(true);
            else
                ShellStartRecorder.Print();

            // Reset after printing, so steps recorded during this start do not carry into the next
            // recording.
            ShellStartRecorder.Recorder.Reset();
        }

        private static async Task DelayReport(string prefix)
        {
            // An IWB device started with exactly one startup mode, "Display", always reports,
            // under the "IwbDisplay" prefix. Every other start reports only when the wall-clock
            // second is 1, so only starts landing in that second send data.
            if (!HardwareRecognizer.IsIwb || CommandOptions.StartupModes == null ||
                CommandOptions.StartupModes.Count != 1 || !CommandOptions.StartupModes.Contains("Display"))
            {
                if (DateTime.Now.Second != 1)
                    return;
            }
            else
            {
                prefix = "IwbDisplay";
            }

            await DataCollectionReporter.ReportPerformanceData(ShellStartRecorder.Recorder, true, prefix).ConfigureAwait(false);
        }
    }
}
