/*
 * A startup task that finishes only once the application reports Ready, so the tasks ordered after
 * it wait for that. It returns at once if the app object is missing or already ready. Otherwise it
 * subscribes to Ready and awaits a TaskCompletionSource, which App_Ready completes after
 * unsubscribing.
 */
using Sytazo.EasiNote.Startup.Core;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// 等待应用就绪，确保依赖 CoreUI 完成的任务在其后执行
/// </summary>
[StartupTask(Categories = StartupCategory.UI,
    AfterTasks = nameof(LaunchStartup),
    BeforeTasks = "StartupCompleted",
    Scheduler = StartupScheduler.AfterTasksCompleted,
    CriticalLevel = StartupCriticalLevel.High
)]
internal class AppReadyStartup : StartupTask
{
    protected override async Task RunAsync(IStartupContext context)
    {
        if (EN.App?.IsReady is not false)
        {
            return;
        }

        EN.App.Ready += App_Ready;

        // Checks again after subscribing, because Ready may have been raised before the handler
        // was attached. The IsCompleted guard in App_Ready keeps a second call harmless.
        if (EN.App.IsReady)
        {
            Application.Current?.Dispatcher.InvokeAsync(() => App_Ready(null,EventArgs.Empty));
        }

        await _taskCompletionSource.Task;
    }

    private void App_Ready(object sender, EventArgs e)
    {
        EN.App.Ready -= App_Ready;

        if (!_taskCompletionSource.Task.IsCompleted)
        {
            _taskCompletionSource.SetResult(true);
        }
    }

    private readonly TaskCompletionSource<bool> _taskCompletionSource = new();
}
