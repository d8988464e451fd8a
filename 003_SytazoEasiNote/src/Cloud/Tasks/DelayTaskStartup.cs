/*
 * Runs low-priority upkeep and reporting jobs once the app is ready, on one background thread that
 * waits two seconds before each job and logs a job's exception instead of stopping. Another batch
 * is queued thirty seconds after each user login event. Performance data from two recorders is
 * reported only when the version is unchanged since the last start, and then the recorders are
 * printed and reset. A startup-result callback reports each startup task's elapsed time. Small
 * helper classes cache device flags in configuration, report untrusted loaded modules and check
 * touch once after login.
 */
using Sytazo.Composition;
using Sytazo.Configurations;
using Sytazo.DotNet.DataCollection.Model;
using Sytazo.EasiNote.Account.Auth.Login;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.BizDataCollection;
using Sytazo.EasiNote.Business.CleanTask;
using Sytazo.EasiNote.Business.EsDataCollection;
using Sytazo.EasiNote.Business.EsDataCollectionHelper;
using Sytazo.EasiNote.Business.Hardware;
using Sytazo.EasiNote.Business.NetworkAnalyze;
using Sytazo.EasiNote.Business.Security;
using Sytazo.EasiNote.Business.SlideTake.StatusRecord;
using Sytazo.EasiNote.Cloud.Tasks.CleanTask;
using Sytazo.EasiNote.Cloud.Tasks.DelayTask;
using Sytazo.EasiNote.Customs.Properties;
using Sytazo.EasiNote.EsReporter;
using Sytazo.EasiNote.Startup;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.TouchWrongWindow;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;
using Sytazo.Mcu;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// Ordered after the AppReady task at the minimum critical level, so none of this work runs during
/// earlier startup stages.
/// </summary>
[StartupTask(AfterTasks = "AppReady", CriticalLevel = StartupCriticalLevel.Min, Categories = StartupCategory.EasiNote)]
public class DelayTaskStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        // The 18 actions run in list order, then ReportPerformanceData. With the two-second waits,
        // ReportPerformanceData starts at least 19 × 2 = 38 seconds after the thread starts, plus
        // the time the actions take.
        StartDelayTask(new Action[]
        {
            NetworkAnalyzer.Run,
            SaveInfoLoaderExceptionReporter.Report,
            LogFileReporter.ReportLastError,
            CleanConfigurationDelayTask.ClearConfiguration,
            CleanLogTask.ClearLogs,
            ClearTempDirectoriesTask.ClearTempDirectories,
            ClearTempDirectoriesTask.ClearSlideTakeCacheFolder,
            PluginAppOtaTask.UpdatePluginAppVersion,
            DeviceCacheTask.SetDeviceCache,
            ReportInjectedDllsTask.Run,
            HardwareReporter.ReportHardware,
            OSEnvironmentReporter.Report,
            SlideTaskStatusRecorder.Instance.ReportThumbnailTaskStatus,
            TouchModuleTask.CheckTouchAfterUserLogined,
            MicroClassStartup.Run,
            CleanCoursewareCacheTask.ClearCoursewareCache,
            EsReportOnceWatch.TryReportOnce,
            LogIsAdmin
        }, new Func<Task>[]
        {
            ReportPerformanceData
        });
        ((IAccountLoginProvider)InternalApi.Account).UserLogined += async (sender, args) =>
        {
            // The handler is never removed, so every login raise waits 30 seconds and starts its
            // own new thread for this batch.
            await Task.Delay(TimeSpan.FromSeconds(30));
            StartDelayTask(new Action[]
            {
                CleanCoursewareComponentCacheTask.CleanCoursewareComponentCache,
                BackupCoursewareDbTask.BuildCoursewareDbFileCache,
                CleanUserAvatarFileTask.Clean
            }, Array.Empty<Func<Task>>());
        };
        // The callback runs when the startup result is reported, separately from the delay thread.
        Container.Current.Get<IStartupResultReporter>().RegisterReporter(OnStartupResultReported);
        // Returns at once, because the jobs above continue on their own thread.
        return CompletedTask;
    }

    private static void LogIsAdmin()
    {
        // True only when the current Windows identity belongs to the built-in Administrators role.
        var isInRole = new WindowsPrincipal(WindowsIdentity.GetCurrent()).IsInRole(WindowsBuiltInRole.Administrator);
        Log.Info($"[IsAdmin] : {isInRole}");
    }

    private static async Task ReportPerformanceData()
    {
        // The first start after a version change only stores the new version and skips reporting.
        // For example, after an upgrade from 1.0 to 1.1, the first start records 1.1 and the
        // second start reports.
        if (EN.AppConfigs.Default["LastCloudSoftwareStartRecordVersion"] != EN.Info.Version)
        {
            EN.AppConfigs.Default["LastCloudSoftwareStartRecordVersion"] = EN.Info.Version;
        }
        else
        {
            // The two categories are awaited in sequence, so SoftwareStart finishes before
            // CloudEditingWindow begins.
            await
                    PerformanceReportHelper.ReportPerformanceLimit("SoftwareStart", 8, 5,
                        () => DataCollectionReporter.ReportPerformanceData(CloudStartRecorder.Recorder, true)
                    ).ConfigureAwait(continueOnCapturedContext: false);

            await
                PerformanceReportHelper.ReportPerformanceLimit("CloudEditingWindow", 8, 5,
                        () => DataCollectionReporter.ReportPerformanceData(CloudEditingWindowRecorder.Recorder, false)
                    ).ConfigureAwait(continueOnCapturedContext: false);
        }
        // Runs on both branches, so the editing-window recording stops whether or not data was
        // reported.
        CloudEditingWindowRecorder.StopRecord();
        // Auto-test mode also writes the info file and prints DLL details.
        if (AutoPerformanceTestHelper.IsPerformanceAutoTestMode)
        {
            PrintPerformanceAutoTestEasiNoteInfo();
            CloudStartRecorder.Print(isDllDetail: true);
        }
        else
        {
            CloudStartRecorder.Print();
        }

        CloudEditingWindowRecorder.Print();
        // The resets come after printing, so the printed output still contains this run's data.
        CloudStartRecorder.Recorder.Reset();
        CloudEditingWindowRecorder.Recorder.Reset();
    }

    private static void PrintPerformanceAutoTestEasiNoteInfo()
    {
        string outputPath = AutoPerformanceTestHelper.AutoPerformanceTestFolder;
        // Creating a directory that already exists does nothing, so repeated runs still succeed.
        Directory.CreateDirectory(outputPath);
        string outputFile = Path.Combine(outputPath, "EN.txt");
        StringBuilder builder = new();
        builder.AppendLine(EN.Info.Version);
        builder.AppendLine(AppInfoExtension.GetAppVersionKey().ToString());
        builder.AppendLine(MYouConfig.MyouDeriveMd5);
        builder.AppendLine(HardwareRecognizer.IsIwb.ToString());

        // Each run overwrites the file with four lines: version, version key, MyouDeriveMd5 and
        // IsIwb.
        System.IO.File.WriteAllText(outputFile, builder.ToString());
    }

    /// <summary>
    /// An async void callback: the registration cannot await it, and the graph is printed only
    /// after the limited report finishes.
    /// </summary>
    private static async void OnStartupResultReported(StartupResultReport report)
    {
        await PerformanceReportHelper.ReportPerformanceLimit("CloudStartup", 24, 1000, () =>
        {
            string deviceType = HardwareRecognizer.IsIwb ? "IWB" : "PC";
            // All rows from one report share this id, so they can be grouped together.
            var traceId = Guid.NewGuid().ToString();
            foreach (var result in report.Values)
            {
                // A thread name of exactly "1" counts as the UI thread. Any other name, including
                // null, counts as a work thread.
                string threadType = string.Equals(result.ThreadName, "1",
                    StringComparison.Ordinal)
                    ? "UIThread"
                    : "WorkThread";
                // Converts Stopwatch ticks to milliseconds, rounding down. For example, with a
                // Frequency of 10,000,000 the divisor is 10,000, so 2,500,000 ticks gives 250 ms.
                long elapsedTime = result.ElapsedTime / (Stopwatch.Frequency / 1000);
                //EsReport
                EN.CollectionEs.Performance.Report(PerformanceRecordCategory.CloudStartupTask, new LogData()
                {
                    DataType1 = "CloudStartupTask",
                    DataType2 = result.TaskName,
                    DataType3 = threadType,
                    DataType7 = deviceType,
                    NumberValue = elapsedTime,
                    TraceId = traceId,
                });
            }

            return CompletedTask;
        });

        var outputHelper = new StartupTaskDependencyGraphOutputHelper("CloudStartupGraphNode");
        outputHelper.Print(report);
    }

    private static void StartDelayTask(IReadOnlyList<Action> actions, IReadOnlyList<Func<Task>> tasks)
    {
        // An async void local function used as the thread start. The actions run on the named
        // thread, but if an awaited task is still pending, the rest of the loop resumes on a pool
        // thread.
        async void WorkThread()
        {
            foreach (var action in actions)
            {
                // The wait also comes before the first job, so nothing starts sooner than two
                // seconds.
                Thread.Sleep(TimeSpan.FromSeconds(2));
                try
                {
                    action();
                }
                catch (Exception ex)
                {
                    // A failing job is logged and the loop goes on to the next one.
                    Log.Error(ex);
                }
            }

            foreach (var delayTask in tasks)
            {
                Thread.Sleep(TimeSpan.FromSeconds(2));
                try
                {
                    await delayTask().ConfigureAwait(false);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }
        // As a background thread at the lowest priority, it does not keep the process alive at
        // exit and yields to other work.
        new Thread(WorkThread)
        {
            Name = "DelayTaskThread",
            Priority = ThreadPriority.Lowest,
            IsBackground = true
        }.Start();
    }
}

internal static class DeviceCacheTask
{
    public static void SetDeviceCache()
    {
        // If no MCU is detected, IsGeneration7Device is stored as false, and the null check keeps
        // null from being passed to the helper.
        EN.AppConfigs.Of<DeviceCacheConfiguration>().IsIwb = HardwareRecognizer.IsRealVelsatecIwb;
        EN.AppConfigs.Of<DeviceCacheConfiguration>().IsGeneration7Device =
            McuHunter.DetectedMcu != null && Generation7Helper.IsGeneration7Device(McuHunter.DetectedMcu);
    }
}

/// <summary>
/// Each value is stored under its property's own name through nameof, so renaming a property
/// changes its stored key.
/// </summary>
internal class DeviceCacheConfiguration : Configuration
{
    public bool? IsIwb
    {
        get => GetBoolean(nameof(IsIwb));
        set => SetValue(value, nameof(IsIwb));
    }

    public bool? IsGeneration7Device
    {
        get => GetBoolean(nameof(IsGeneration7Device));
        set => SetValue(value, nameof(IsGeneration7Device));
    }
}

internal static class ReportInjectedDllsTask
{
    internal static void Run()
    {
        // Passes a key and a seven-day span to EN.AppConfigs.Run, which decides when
        // ReportInjectedDll actually runs.
        EN.AppConfigs.Run("ReportInjectedDllsTask", TimeSpan.FromDays(7), ReportInjectedDll);
    }

    private static void ReportInjectedDll()
    {
        var classifier = new InjectedDllClassifier();
        classifier.Classify();
        // Sends one report per untrusted module, and none when the list is empty. The extra-info
        // keys are compared without regard to case.
        foreach (var (filePath, name) in classifier.DetectedUntrustedModules)
        {
            EN.CollectionEs.Business.Report(
                category: "InjectedDlls",
                categoryEvent: "App_Not_Trusted_Dll_Injected",
                defaultPid: "",
                level: ErrorLevel.Error,
                value: "",
                extraInfo: new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) {
                    { "file_name", name },
                    { "file_path", filePath }
                });
        }
    }
}

internal static class TouchModuleTask
{
    public static void CheckTouchAfterUserLogined()
    {
        // Only subscribes here; the check itself waits for the next login.
        EN.Account.UserLogined += Account_UserLogined;
    }

    private static void Account_UserLogined(object? sender, EventArgs e)
    {
        // Unsubscribes first, so one subscription leads to at most one check.
        EN.Account.UserLogined -= Account_UserLogined;
        // Queues the check on the UI dispatcher, because the login event may be raised on another
        // thread.
        Application.Current.Dispatcher.InvokeAsync(CheckTouch, DispatcherPriority.Normal);
    }

    private static void CheckTouch()
    {
        // The exception is reported only when the one-time check fails.
        if (!WindowTouchChecker.CheckTouchOnlyOnce(out var ex))
        {
            WindowTouchChecker.ReportTouchWrongLog(ex);
        }
    }
    
}
