/*
 * Launches the application on the main thread and exposes a DispatcherAsyncOperation, which
 * MainWindowStartup awaits through IStartupValueProvider. Cloud mode launches through
 * AppLifeCycle, marks restart handling ready and starts the tab window counter; other modes launch
 * through IAppWorkflow. The operation's report callback is invoked at once when there is no main
 * window or it is already rendered. Otherwise it is stored in _reportResult and invoked from the
 * ContentRendered handler. On IWB hardware in cloud mode, a background task also reports after ten
 * seconds if rendering has not done so yet.
 */
using System;
using System.Threading.Tasks;
using System.Windows;

using Sytazo.Composition;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.LifeCycle.Cloud;
using Sytazo.EasiNote.Business.LifeCycle.Restart;
using Sytazo.EasiNote.Business.WindowExtension;
using Sytazo.EasiNote.Cloud;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;
using Sytazo.Windows.Threading;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(Scheduler = StartupScheduler.MainThread, Categories = StartupCategory.Essential | StartupCategory.Kernel,
        AfterTasks = TaskNames_CoreUIFeature, CriticalLevel = StartupCriticalLevel.Exception,
        BeforeTasks = TaskNames_UserInterface)]
    internal sealed class LaunchStartup : StartupTask, IStartupValueProvider<DispatcherAsyncOperation<object>>
    {
        /// <summary>
        /// Created in RunAsync and returned by ProvideValue; reading it before RunAsync has run
        /// yields null.
        /// </summary>
        DispatcherAsyncOperation<object> _operation;

        /// <summary>
        /// Assigned only in the branch that waits for ContentRendered. In the other branches the
        /// result has already been reported and this field stays null.
        /// </summary>
        private Action<object, Exception> _reportResult;

        protected override async Task RunAsync(IStartupContext context)
        {
            Container.Current.Set<IUserDialogSilenceController>(() => new UserDialogSilenceController());
            if (EN.CommandOptions.IsCloud)
            {
                CloudFlowHelper.ClearWholeApplicationExiting();
                await Container.Current.Get<AppLifeCycle>().Launch().ConfigureAwait(true);

                CloudRestartHandler.Handler.SetReady();

                TabWindowCounter.StartCounter();
            }
            else
            {
                Container.Current.Get<IAppWorkflow>().Launch();
            }

            _operation = DispatcherAsyncOperation<object>.Create(out var reportResult);

            bool isCreateDelayTask = false;

            var mainWindow = Application.Current.MainWindow;
            if (mainWindow is null)
            {
                reportResult(null, null);
#pragma warning disable S112
                // After the result is reported, a run without a main window throws unless in cloud
                // mode. Awaiting tasks are released before the exception, and cloud runs continue
                // without a window.
                if (!EN.CommandOptions.IsCloud)
                {
                    throw new InvalidOperationException($"MainWindow 为 null，说明此 StartupTask 和 {typeof(LaunchStartup)} 的名称已不再具有启动依赖关系。");
                }
#pragma warning restore S112
            }
            else if (WindowAttachedPropertyHelper.GetIsWindowAssociatedWithStartup(mainWindow) && WindowAttachedPropertyHelper.GetIsRendered(mainWindow))
            {
                reportResult(null, null);
            }
            else
            {
                mainWindow.ContentRendered += MainWindow_ContentRendered;
                isCreateDelayTask = true;
                _reportResult = reportResult;
            }

            if (HardwareRecognizer.IsIwb && EN.CommandOptions.IsCloud)
            {
                CreateDelayTask(mainWindow, isCreateDelayTask);
            }

            Log.Info($"[StartArgs]{EN.CommandOptions}");
        }

        private void CreateDelayTask(Window window, bool isRegisterContentRendered)
        {
            _ = Task.Run(async () =>
            {
                try
                {
                    // Ten-second fallback: if ContentRendered has not reported by then, the result
                    // is reported here. The handler is also detached, but only when it was
                    // attached.
                    await Task.Delay(10000).ConfigureAwait(false);

                    if (!_operation.IsCompleted)
                    {
                        _reportResult(null, null);
                    }

                    if (window is not null && isRegisterContentRendered)
                    {
                        window.ContentRendered -= MainWindow_ContentRendered;
                    }
                }
                catch (Exception ex)
                {
                    Log.Error("LaunchStartup DelayTask Failed.", ex);
                }
            });
        }

        private void MainWindow_ContentRendered(object sender, System.EventArgs e)
        {
            if (sender is Window window)
            {
                window.ContentRendered -= MainWindow_ContentRendered;
            }
            _reportResult(null, null);
        }

        DispatcherAsyncOperation<object> IStartupValueProvider<DispatcherAsyncOperation<object>>.ProvideValue()
        {
            return _operation;
        }
    }
}
