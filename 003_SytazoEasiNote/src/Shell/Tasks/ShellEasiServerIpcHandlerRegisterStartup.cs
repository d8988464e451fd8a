/*
 * Registers the shell's handlers for IPC messages sent by the server. It first registers the
 * shell-state link, then adds four named processors to ClientProxy. Each processor hands its work
 * to the WPF dispatcher with InvokeAsync, so windows, notifications and boards are touched on the
 * UI thread rather than on the IPC callback's thread.
 */
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.DuplexInstance.Client;
using Sytazo.EasiNote.Business.Shell.StateManager.ShellStateIPC;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.GurnetUI.Controls;
using Sytazo.GurnetUI.EasiNote;
using Sytazo.Windows.Localization;
using System;
using System.Threading.Tasks;
using System.Windows;

namespace Sytazo.EasiNote.Shell.Tasks
{
    /// <summary>
    /// 注册EasiServer发来的IPC消息
    /// 目的是在Shell进程中处理Server发来的，需要Shell运行的一系列任务
    /// </summary>
    [StartupTask(Categories = StartupCategory.Application,
       BeforeTasks = "AssemblyApiStartup",
       AfterTaskList = new[] { "ENBasicInfoStartup", "ConfigurationStartup", "IPCLinkInitializeStartup", "ENApiStartup" },
       CriticalLevel = StartupCriticalLevel.O2_420s)]
    class ShellEasiServerIpcHandlerRegisterStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            new ShellStateShellLinkRegister().Register();

            // 会议平板上要显示授课窗口：授课中的 Shell 把授课窗口带到前面
            ClientProxy.Instance.AddProcessor("NotifyDisplayWindowOnIwb", _ => Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // Both display-related handlers act only in Display mode. When App is null, the
                // comparison is false and nothing happens.
                if (EN.App?.CurrentMode == AppMode.Display)
                {
                    WindowShowCloseHelper.ShowVisibly(InternalApi.UI.DisplayWindow, false);
                }
            }));
            // 授课中的 Shell 提示课件受版权保护
            ClientProxy.Instance.AddProcessor("NotifyDisplayWindowShowCopyRightProtectionHint", _ => Application.Current.Dispatcher.InvokeAsync(() =>
            {
                if (EN.App?.CurrentMode == AppMode.Display)
                {
                    EN.Notification.ShowMessageModalWindowAsync(new GurnetMessageViewModel
                    {
                        Title = Lang.Get("Lang.NotSupportDueToCopyRightProtection"),
                        Layout = PromptBoxLayout.OneButton
                    });
                }
            }));
            // 投影设备的翻页键（Cloud 只发给最新的 Shell），作用于当前的画板
            ClientProxy.Instance.AddProcessor("ProjectionCommand", message => Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // When parsing fails, TryParse sets command to default(ProjectionCommand). Only
                // the PageUp and PageDown values trigger navigation, and they act on whichever
                // board is current.
                _ = Enum.TryParse(message.Content, out ProjectionCommand command);
                if (command == ProjectionCommand.PageUp)
                {
                    EN.CurrentBoardApi.Board.GoToPreviousSlide();
                }
                else if (command == ProjectionCommand.PageDown)
                {
                    EN.CurrentBoardApi.Board.GoToNextSlide();
                }
            }));
            // Cloud 请 Shell 同步课件并关闭（如插件文件更新后关闭空 Shell）：主窗口走正常的关闭流程，此流程不询问用户，
            // 所以 ShellCoursewareSavingCloseDto.IsCloseDirectly 无需另行处理
            ClientProxy.Instance.AddProcessor("SyncCoursewareAndClose", _ => Application.Current.Dispatcher.InvokeAsync(() =>
            {
                // Sync is requested before Close, so it runs while the main window still exists.
                InternalApi.Courseware.Sync(SyncTrigger.Unknown);
                Application.Current.MainWindow.Close();
            }));

            return base.RunAsync(context);
        }
    }
}
