/*
 * Startup task that subscribes to the current WPF application's DispatcherUnhandledException,
 * logging each UI-thread exception as an error and reporting it as fatal when the data collection
 * exists.
 */
using System.Threading.Tasks;
using System.Windows;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.IO;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// 在 UI 线程上记录并上报界面未处理的异常
/// </summary>
[StartupTask(Categories = StartupCategory.AssemblyApi, CriticalLevel = StartupCriticalLevel.High, Scheduler = StartupScheduler.YieldLast,
    AfterTasks = "LogStartup", BeforeTasks = "Foundation")]
internal sealed class DispatcherExceptionStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        Application.Current.DispatcherUnhandledException += (_, e) =>
        {
            Log.Error("[DispatcherUnhandled]", e.Exception);
            // The ?. skips the report while EN.CollectionEs is still null; e.Handled stays false,
            // so the exception is not swallowed.
            EN.CollectionEs?.Business.Report(nameof(DispatcherExceptionStartup), "DispatcherUnhandledException", e.Exception, e.Exception.Message, ErrorLevel.Fatal);
        };
        return CompletedTask;
    }
}
