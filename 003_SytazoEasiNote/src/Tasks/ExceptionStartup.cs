/*
 * Startup task that hooks two process-wide handlers: AppDomain unhandled exceptions are logged as
 * errors and reported as fatal, while unobserved task exceptions are logged as warnings and marked
 * observed.
 */
using System;
using System.Threading.Tasks;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.IO;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// 记录并上报未处理的异常：线程上的（进程随后结束）与未观察的任务异常（标为已观察，进程继续）
/// </summary>
[StartupTask(Categories = StartupCategory.AssemblyApi, CriticalLevel = StartupCriticalLevel.High,
    AfterTasks = "LogStartup", BeforeTasks = "Foundation")]
internal sealed class ExceptionStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        AppDomain.CurrentDomain.UnhandledException += (_, e) =>
        {
            // ExceptionObject can be any object; non-Exception values are neither logged nor
            // reported.
            if (e.ExceptionObject is Exception exception)
            {
                Log.Error("[Unhandled] " + (e.IsTerminating ? "The process ends." : string.Empty), exception);
                EN.CollectionEs?.Business.Report(nameof(ExceptionStartup), "UnhandledException", exception, exception.Message, ErrorLevel.Fatal);
            }
        };
        TaskScheduler.UnobservedTaskException += (_, e) =>
        {
            Log.Warn("[Unobserved]", e.Exception);
            // Marking it observed stops the runtime from escalating the exception further.
            e.SetObserved();
        };
        return CompletedTask;
    }
}
