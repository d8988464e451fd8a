/*
 * Reacts when the shell sends the IPC message saying the game box will inject into it. If any game
 * box modules are detected, it waits up to five seconds to see whether the shell process dies.
 * Only if it dies abnormally does it report every detected module and show a dialog that sends the
 * user to help or records an ignore. The instance flag stops a second dialog while one is already
 * open.
 */
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Threading;
using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.EasiNote.Business.Security;
using Sytazo.EasiNote.Customs.FeatureControllers;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.WindowsTray.BizWindow;
using Sytazo.EasiNote.Utils;
using Sytazo.GurnetUI.EasiNote;
using Sytazo.IO;
using Sytazo.IPC.Network;
using Sytazo.Net.WebServices.EventReport;
using Sytazo.Windows.Threading;
using static Sytazo.EasiNote.EN;

namespace Sytazo.EasiNote.Cloud.Tasks
{
    /// <summary>
    /// 兼容游戏盒的检测，向Shell请求发送弹窗，4万课件打开防护-提示游戏盒注入
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.UI,
        Scheduler = StartupScheduler.Foreground,
        AfterTasks = "UI",
        BeforeTasks = "StartupCompleted",
        CriticalLevel = StartupCriticalLevel.Critical)]
    public class GameboxTask : StartupTask
    {
        /// <summary>
        /// Set only while a dialog is showing, and reset in a finally block so a failing dialog
        /// does not block later warnings.
        /// </summary>
        private bool _isWarning = false;

        /// <inheritdoc/>
        protected override Task RunAsync(IStartupContext context)
        {
            // Registration is the task's only work at startup; the detection itself runs later,
            // each time the shell sends this message.
            ServerProxy.Instance.AddProcessor("GameboxWillInjectIntoShell", HandleShellGameboxHelp);
            return base.RunAsync(context);
        }

        /// <summary>
        /// This is an async void handler, so every exception must be caught here; otherwise it
        /// would escape onto the synchronization context.
        /// </summary>
        private async void HandleShellGameboxHelp(Message message)
        {
            try
            {
                var modules = GameboxDetector.Detect();
                // 如果游戏盒被注入则弹窗
                if (modules.Count > 0)
                {
                    // Resolves to null when the message has no usable process id, and
                    // WaitForCrashAsync then treats that as a crash.
                    var process = GetProcessFromMessage(message);
                    // 等待一段时间，课件崩溃则通知游戏盒，游戏盒拦截可能失败，游戏盒脱离闪退则不通知游戏盒
                    bool crashed = await WaitForCrashAsync(process).ConfigureAwait(false);
                    if (crashed)
                    {
                        await ShowGameboxTipAsync(modules).ConfigureAwait(false);
                    }
                }
            }
            catch (Exception e)
            {
                CollectionEs.UnhandledReporter.ReportAsyncVoidException(e, nameof(HandleShellGameboxHelp));
            }
        }

        /// <summary>
        /// Returns true when the process is missing or has already exited. It returns false when
        /// the timeout elapses first, and otherwise returns whether the exit code was non-zero. For
        /// example, an exit code of 255 gives true and 0 gives false.
        /// </summary>
        private static async Task<bool> WaitForCrashAsync(Process process, int milliseconds = 5000)
        {
            if (process == null || process.HasExited)
            {
                return true;
            }
            TaskCompletionSource<int> source = new TaskCompletionSource<int>();
            // Without this, Process never raises Exited and only the timeout could finish the
            // wait.
            process.EnableRaisingEvents = true; // 这个属性必须要设置
            process.Exited += OnExited;
            Task timeoutTask = Task.Delay(milliseconds);
            Task<int> exitTask = source.Task;
            // Whichever task finishes first decides the result. On timeout the handler is
            // detached, so a later exit cannot complete the source.
            if (await Task.WhenAny(timeoutTask, exitTask).ConfigureAwait(false) == timeoutTask)
            {
                process.EnableRaisingEvents = false;
                process.Exited -= OnExited;
                return false;
            }

            // 课件发生异常代码：255
            return exitTask.Result != 0;

            void OnExited(object sender, EventArgs e)
            {
                Process p = (Process)sender;
                source.SetResult(p.ExitCode);
            }
        }

        /// <summary>
        /// Parses the message content as a decimal process id using the invariant culture, so
        /// "1234" looks up process 1234. Null content, non-numeric content, or an id with no
        /// running process all give null.
        /// </summary>
        private static Process GetProcessFromMessage(Message message)
        {
            Process process = null;
            string content = message.Content;
            if (content != null && int.TryParse(content, NumberStyles.Integer, CultureInfo.InvariantCulture, out int pid))
            {
                try
                {
                    process = Process.GetProcessById(pid);
                }
                catch (ArgumentException)
                {
                    // A process with the specified id isn't running
                    // 进程不存在
                }
            }
            return process;
        }

        /// <summary>
        /// Switches to the UI dispatcher before checking the flag and showing the dialog. Without
        /// an application dispatcher, nothing is shown.
        /// </summary>
        private async Task ShowGameboxTipAsync(IReadOnlyDictionary<string, FileInfo> modules)
        {
            var dispatcher = Application.Current?.Dispatcher;
            if (dispatcher != null)
            {
                await ThreadSwitcher.ResumeForegroundAsync(dispatcher);
            }
            else
            {
                return;
            }

            if (_isWarning)
            {
                return;
            }
            try
            {
                _isWarning = true;
                await ShowGameboxTipCore(modules);
            }
            finally
            {
                _isWarning = false;
            }
        }

        /// <summary>
        /// Reports each module as its own event. The dialog then names only the last module
        /// enumerated, because fileName and path are overwritten on each pass.
        /// </summary>
        private static async Task ShowGameboxTipCore(IReadOnlyDictionary<string, FileInfo> modules)
        {
            string fileName = null, path = null;
            foreach (var module in modules)
            {
                fileName = module.Key;
                path = module.Value.FullName;
                var parameter = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
                {
                    { "file_name", System.IO.Path.GetFileName(module.Key) },
                    { "file_path", module.Value.FullName }
                };
                CollectionEs.Business.Report(
                    "InjectedDlls",
                    "Gamebox_Injection_Detected",
                    "",
                    ErrorLevel.Business,
                    "",
                    parameter);
            }

            // An empty dictionary leaves both values null, so no dialog is shown.
            if (string.IsNullOrWhiteSpace(fileName) || string.IsNullOrWhiteSpace(path))
            {
                return;
            }

            var vm = new GurnetMessageViewModel
            {
                Title = "无法打开和新建课件",
                Content = $"这可能由软件“{fileName}”导致",
                PrimaryButtonText = "查看如何修复",
                SecondaryButtonText = "忽略",
            };
            var result = await EN.Notification.ShowMessageContentDialogAsync(vm, Application.Current.MainWindow);
            // Only an explicit true result opens help; false or a null result, such as a closed
            // dialog, is recorded as ignored.
            if (result.Result != null && result.Result.GetValueOrDefault())
            {
                GotoHelp();
            }
            else
            {
                Ignore();
            }
        }

        /// <summary>
        /// 打开课件提示游戏盒模块注入提示-去解决-埋点
        /// </summary>
        private static void GotoHelp()
        {
            CollectionEs.Business.Report(
                "InjectedDlls",
                "Gamebox_Injected_And_Goto_Help",
                "",
                ErrorLevel.Business);
            Explorer.OpenLink("https://help.example/easinote/gamebox-injection");
        }

        /// <summary>
        /// 打开课件提示游戏盒模块注入提示-忽略-埋点
        /// </summary>
        private static void Ignore()
        {
            CollectionEs.Business.Report(
                "InjectedDlls",
                "Gamebox_Injected_And_Ignore",
                "",
                ErrorLevel.Business);
        }
    }
}
