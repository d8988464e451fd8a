/*
 * Forwards each startup stage of the app to a start recorder and handles failures during startup.
 * In cloud mode (`CommandOptions.IsCloud`) each hook writes a step to `CloudStartRecorder`;
 * otherwise some hooks write to `ShellStartRecorder`, and the rest do nothing. `OnConstructing`
 * should run first, because in cloud mode it installs the unhandled-exception handler that writes
 * crash files for all later steps. `ShutDownWhenFail` wraps startup work so that any exception
 * reaches `HandleShutdownError`, which reports it, logs it, may show a missing-file message and
 * stops the dispatcher. `TryToExcute` runs hooks whose own failures must only be logged.
 */
using Sytazo.Core;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;
using Sytazo.Net.WebServices.EventReport;

using System;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Threading.Tasks;
using System.Windows;

using static Sytazo.EasiNote.EN;

namespace Sytazo.EasiNote;

/// <summary>
/// 这个类准确的说是错误监控类，所有Loading过程中发生的错误都会跑到这个里面来报错
/// </summary>
internal static class AppMonitor
{
    /// <summary>
    /// APP启动第一步
    /// </summary>
    [Conditional("Performance")]
    [SuppressMessage("ReSharper", "AsyncVoidMethod")]
    public static void OnCommandLineStartup()
    {
        // Because of `[Conditional("Performance")]`, calls to this method are removed unless the
        // calling code is compiled with the `Performance` symbol defined.
        PerformanceEx.TryRecord("CommandLineStartup");
    }

    /// <summary>
    /// 云端启动记录
    /// </summary>
    // ReSharper disable once UnusedMember.Local
    public static void OnCloudStartup() => CloudStartRecorder.Record(CloudStartRecordStep.Begin);

    /// <summary>
    /// 本地启动记录
    /// </summary>
    // ReSharper disable once UnusedMember.Local
    public static void OnShellStartup() => ShellStartRecorder.Record(ShellStartRecordStep.Begin);

    public static void OnConstructing()
    {
        if (CommandOptions.IsCloud)
        {
            // This hooks `AppDomain.UnhandledException` before the first cloud step is recorded,
            // so a crash in any later startup step still leaves a crash log.
            StartErrorHelper.Initialize();
        }

        if (CommandOptions.IsCloud)
        {
            CloudStartRecorder.Record(CloudStartRecordStep.ApplicationConstructing);
        }
    }

    public static void OnConstructed()
    {
        if (CommandOptions.IsCloud)
        {
            CloudStartRecorder.Record(CloudStartRecordStep.ApplicationConstructed);
        }
        else
        {
            ShellStartRecorder.Record(ShellStartRecordStep.ApplicationConstructed);
        }
    }

    // ReSharper disable once UnusedMember.Local
    // ReSharper disable once UnusedParameter.Local
    public static void OnStarting()
    {
        if (CommandOptions.IsCloud)
        {
            CloudStartRecorder.Record(CloudStartRecordStep.ApplicationStarting);
        }
        else
        {
            ShellStartRecorder.Record(ShellStartRecordStep.ApplicationStarting);
        }
    }

    public static void OnNotifyIconFinished()
    {
        if (CommandOptions.IsCloud)
        {
            CloudStartRecorder.Record(CloudStartRecordStep.NotifyIconFinished);
        }
    }

    public static void OnStarted()
    {
        // Reporting runs inside `TryToExcute`, so a failed report or crash upload is only logged
        // and does not break a start that has already succeeded.
        TryToExcute(() =>
        {
            if (CommandOptions.IsCloud)
            {
                //上报云端启动成功的时间点
                ((IEventReporter)EN.Collection).ReportEvent("Cloud_Start");
                // This uploads the crash text that `ShowDllErrorMessage` saved during an earlier
                // failed start, then deletes the file.
                StartErrorHelper.SendLastStartError();
            }
        });
    }

    public static void OnExited()
    {
        TryToExcute(() =>
        {
            if (CommandOptions.IsShell)
            {
                // Only the shell process caches the collected data on exit. In cloud mode this
                // does nothing.
                EN.Collection.CacheData();
            }
        });
    }

    public static void OnCoreExtensionLoaded()
    {
        if (CommandOptions.IsCloud)
        {
            CloudStartRecorder.Record(CloudStartRecordStep.CoreExtensionLoaded);
        }
    }

    public static void OnServerModuleLoaded()
    {
        if (CommandOptions.IsCloud)
        {
            CloudStartRecorder.Record(CloudStartRecordStep.ServerModelLoaded);
        }
    }

    // ReSharper disable once UnusedParameter.Local
    public static void OnLaunching()
    {
    }

    // ReSharper disable once UnusedMember.Local
    public static void OnLaunched()
    {
        if (CommandOptions.IsCloud)
        {
            CloudStartRecorder.Record(CloudStartRecordStep.Launched);
        }
        else
        {
            ShellStartRecorder.Record(ShellStartRecordStep.Launched);
        }
    }

    public static void OnEnApiStarting()
    {
        if (CommandOptions.IsCloud)
        {
            CloudStartRecorder.Record(CloudStartRecordStep.EnApiStarting);
        }
    }

    public static void OnEnApiFinished()
    {
        if (CommandOptions.IsCloud)
        {
            CloudStartRecorder.Record(CloudStartRecordStep.EnApiFinished);
        }
    }

    // ReSharper disable once UnusedMember.Local
    public static void OnWindowShowing()
    {
    }

    // ReSharper disable once UnusedMember.Local
    public static void OnWindowVisible()
    {
    }

    // ReSharper disable once UnusedMember.Local
    public static void OnStartingUI()
    {
        if (CommandOptions.IsCloud)
        {
            CloudStartRecorder.Record(CloudStartRecordStep.StartingUi);
        }
    }

    /// <summary>
    /// The awaited `Invoke` catches both a synchronous throw and a faulted task. After
    /// `HandleShutdownError` runs, the task completes normally, so the caller never sees the
    /// exception and should not expect to continue.
    /// </summary>
    public static async Task ShutDownWhenFail(Func<Task> action)
    {
        try
        {
            await action.Invoke();
        }
        catch (Exception ex)
        {
            await HandleShutdownError(ex);
        }
    }

    /// <summary>
    /// This is the synchronous overload. The result is still a `Task`, because error handling
    /// awaits `HandleShutdownError`.
    /// </summary>
    public static async Task ShutDownWhenFail(Action action)
    {
        try
        {
            action.Invoke();
        }
        catch (Exception ex)
        {
            await HandleShutdownError(ex);
        }
    }

    internal static async Task HandleShutdownError(Exception? ex)
    {
        string collectionName;
        string bn;
        // These names choose which launch collection and error code the fatal report is filed
        // under for the current mode.
        if (CommandOptions.IsShell)
        {
            collectionName = "ShellLaunch";
            bn = "SHUTDOWN_UNKNOWN_ERROR";
        }
        else
        {
            collectionName = "CloudLaunch";
            bn = "CLOUD_STARTUP_UNKNOWN_ERROR";
        }

        // No report is sent if `CollectionEs` is still null. When `ex` is null, the current
        // `StackTrace` is sent instead, so the report still shows where the failure was handled.
        if (EN.CollectionEs != null)
        {
            if (ex == null)
            {
                EN.CollectionEs.Business.Report(nameof(AppMonitor), collectionName,
                    bn, ErrorLevel.Fatal, "", new StackTrace(), null);
            }
            else
            {
                EN.CollectionEs.Business.Report(nameof(AppMonitor), collectionName,
                    bn, ErrorLevel.Fatal, "", ex, null);
            }
        }

        // In shell mode, a failure while creating a temp file name clears the temp path through
        // `PathUtility.ClearTempPath(1000)` before shutting down.
        if (CommandOptions.IsShell
            && ex?.ToString().Contains("System.IO.Path.InternalGetTempFileName") == true)
        {
            PathUtility.ClearTempPath(1000);
        }

        // Logging is guarded so that a logging failure cannot stop the message box and shutdown
        // below.
        TryToExcute(() =>
        {
            Log.Error("Startup Failed.", ex);
        });

        StartErrorHelper.ShowDllErrorMessage(ex!);

        // `InvokeShutdown` stops the current application's dispatcher, which ends the message
        // loop. This is the step that actually ends a failed start.
        System.Windows.Application.Current.Dispatcher.InvokeShutdown();
    }

    /// <summary>
    /// Runs the action and logs any exception as "Initialize Failed.". An exception thrown by the
    /// logger is swallowed too, so exceptions from either the action or the logger stay inside this
    /// method.
    /// </summary>
    public static void TryToExcute(Action action)
    {
        try
        {
            action.Invoke();
        }
        catch (Exception ex)
        {
            try
            {
                Log.Error("Initialize Failed.", ex);
            }
            catch (Exception)
            {
            }
        }
    }
}
