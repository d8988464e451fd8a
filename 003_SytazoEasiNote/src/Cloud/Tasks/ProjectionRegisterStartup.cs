/*
 * On a projection device, registers HID input for projection keys through a new hidden window once
 * the UI and ProjectionStartup have run.
 */
using System.Windows;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks
{
    /// <summary>
    /// 投影快捷键（在 UI 类型后台线程里触发）
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.UI,
        Scheduler = StartupScheduler.Background,
        BeforeTasks = "StartupCompleted",
        AfterTasks = "UI;" + nameof(ProjectionStartup),
        CriticalLevel = StartupCriticalLevel.Critical)]
    internal sealed class ProjectionRegisterStartup : StartupTask
    {
        /// <inheritdoc/>
        protected override Task RunAsync(IStartupContext context)
        {
            if (ProjectionApi.IsProjectionDevice())
            {
                // The window is never shown; Register only needs its handle. Register ignores
                // repeat calls, so a later registration after a USB connection does nothing.
                ProjectionStartup.Register(new Window());
            }
            return base.RunAsync(context);
        }
    }
}
