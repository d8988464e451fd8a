/*
 * Checks touch-device mapping once the app is ready. Startup only subscribes to App.Ready; the
 * handler unsubscribes itself, waits five seconds, then runs the check. A failed check is always
 * logged. The dialog is shown only when HardwareRecognizer.IsRealVelsatecIwb is true, the app is
 * in Shell mode and configuration allows it.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.Configurations;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.TouchWrongWindow;
using Sytazo.EasiNote.Utils;
using static Sytazo.EasiNote.EN;

namespace Sytazo.EasiNote.Shell.Tasks
{
    /// <summary>
    /// 检查触控设备映射
    /// </summary>
    [StartupTask(Categories = StartupCategory.Application,
        BeforeTasks = "StartupCompleted",
        AfterTasks = "Foundation")]
    internal sealed class TouchModuleStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            var app = EN.App!;
            app.Ready += App_Ready;
            return CompletedTask;
        }

        private async void App_Ready(object sender, EventArgs e)
        {
            // Unsubscribing before the delay means the check runs at most once, even if Ready
            // fires again.
            EN.App!.Ready -= App_Ready;
            await Task.Delay(TimeSpan.FromSeconds(5));
            CheckTouch();
        }

        private void CheckTouch()
        {
            if (!WindowTouchChecker.CheckTouchOnlyOnce(out var error))
            {
                // CanShowWrongWindow defaults to true when the setting is absent.
                var configuration = AppConfigs.Of<TouchWrongWindowConfiguration>();
                if (HardwareRecognizer.IsRealVelsatecIwb && EN.App.CurrentMode == AppMode.Shell && configuration.CanShowWrongWindow)
                {
                    // The dialog is owned by the window that hosts the displaying board.
                    WindowTouchChecker.ShowWrongDialog(Window.GetWindow(DisplayingBoardApi.Board));
                }
                WindowTouchChecker.ReportTouchWrongLog(error);
            }
        }

        /// <summary>
        /// 触控配置
        /// </summary>
        private class TouchWrongWindowConfiguration : Configuration
        {
            /// <summary>
            /// 是否展示提示窗口
            /// </summary>
            public bool CanShowWrongWindow => GetBoolean(nameof(CanShowWrongWindow)) ?? true;
        }
    }
}
