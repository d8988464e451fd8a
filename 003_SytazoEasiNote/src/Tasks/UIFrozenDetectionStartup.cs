/*
 * Detects stalls on the UI thread, then counts and reports them. A background loop races a delay
 * that needs the UI dispatcher against a longer thread-pool delay; when the thread-pool delay
 * wins, the UI counts as stuck, and the stall length is recorded on the UI thread once the UI
 * delay finally completes. A nested window monitor tracks the active window, so tunneling mouse
 * handlers can remember the element chain under the last press and attach it to stall reports.
 * Totals build up in a UIFrozenStatistics instance, which is reported once when the shell or cloud
 * flow signals shutdown.
 */
using Sytazo.EasiNote.Business.LifeCycle.Cloud;
using Sytazo.EasiNote.Business.LifeCycle.Shell;

using Sytazo.EasiNote.EsReporter;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;

using static Sytazo.EasiNote.EN;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;

namespace Sytazo.EasiNote.Tasks
{
    /// <summary>
    /// 用于检测用户界面发生卡顿/降帧的启动任务
    /// </summary>
    [StartupTask(Categories = StartupCategory.CrossUI,
                 AfterTasks = "UI",
                 BeforeTasks = "StartupCompleted",
                 CriticalLevel = StartupCriticalLevel.Mandatory,
                 Scheduler = StartupScheduler.ForegroundExecutor)]
    internal class UIFrozenDetectionStartup : StartupTask
    {
        /// <summary>
        /// Base unit in milliseconds. The UI-side delay is 4× (2000 ms) and the thread-pool delay
        /// 5× (2500 ms), so the UI is treated as stuck once it is 500 ms overdue, which is the
        /// figure in the log message.
        /// </summary>
        private const int UIFreezingDetectTimeout = 500;

        /// <summary>
        /// Written by the recovery callback on the UI thread and read by the shutdown handler;
        /// holds one session's stall count and duration.
        /// </summary>
        private readonly UIFrozenStatistics _statistics = new();

        /// <summary>
        /// Elements from the pressed element up to the root, captured on mouse down and cleared
        /// shortly after mouse up; null means no press is pending. OnUIRecovered uses it to tell
        /// what was clicked before a stall.
        /// </summary>
        private List<FrameworkElement>? _lastDownElementHierarchy;

        protected override Task RunAsync(IStartupContext context)
        {
            _statistics.SessionBeginTime = DateTime.Now;

            // 启动监测 UI 卡住的代码
            StartDetectingUIFreezing();

            // OnActiveWindowChanged moves the mouse handlers to each newly active window and sets
            // IsUiActive; without IsUiActive the shutdown summary is skipped.
            var w = new ApplicationWindowMonitor(Application.Current);
            w.ActiveWindowChanged += OnActiveWindowChanged;

            // Only the ReadyShutdown of the running mode is subscribed, so the summary is sent
            // from exactly one flow.
            if (CommandOptions.IsShell)
            {
                ShellFlowHelper.ReadyShutdown += OnReadyShutdown;
            }
            else
            {
                CloudFlowHelper.ReadyShutdown += OnReadyShutdown;
            }

            return CompletedTask;
        }

        /// <summary>
        /// An async void method that RunAsync does not await. It loops for the life of the process,
        /// and the empty catch makes a failed round simply start the next one.
        /// </summary>
        private async void StartDetectingUIFreezing()
        {
            // 主线程调度的暂停检测时间
            var foregroundPollingDelay = TimeSpan.FromMilliseconds(UIFreezingDetectTimeout * 4.0);
            // 后台线程 Task 调度睡眠检测时间
            var backgroundPollingDelay = TimeSpan.FromMilliseconds(UIFreezingDetectTimeout * 5.0);

            while (true)
            {
                try
                {
                    // 同时让主线程和后台线程延时，如果它们已经卡住就不会有任何进展，而另一个会先执行完毕
                    var foregroundDelayTask = NextForegroundDelay(foregroundPollingDelay);
                    // Both delays start together. A responsive UI thread lets the 2000 ms UI delay
                    // finish first; a blocked one cannot run its continuation, so the 2500 ms
                    // thread-pool delay wins.
                    var backgroundDelayTask = NextBackgroundDelay(backgroundPollingDelay);
                    // ConfigureAwait(false) keeps the rest of the loop on the thread pool, so the
                    // loop never needs the UI thread it is watching.
                    var task = await Task.WhenAny(foregroundDelayTask, backgroundDelayTask).ConfigureAwait(false);

                    // 记录开始超时的起点，以此计算出更准确的卡 UI 的范围
                    var startTime = DateTime.Now.Add(TimeSpan.FromMilliseconds(-UIFreezingDetectTimeout));

                    // 检查概念上是否完成的任务（foregroundTask）和实际自然完成的任务是否为同一个
                    if (task != foregroundDelayTask)
                    {
                        // UI 卡住了
                        OnUIFrozen();

                        // 等待上述 UI 线程调度恢复之后退出暂停
                        await foregroundDelayTask.ConfigureAwait(false);

                        // 调度恢复之后在 UI 线程上记录恢复情况。
                        var application = Application.Current;
                        // Without an Application the stall is logged as frozen, but its recovery
                        // is never recorded.
                        if (application is not null)
                        {
                            // The stall is measured from 500 ms before the race resolved, which is
                            // when the UI delay should have ended. If the thread-pool delay wins
                            // at 2500 ms and the UI delay completes at 6000 ms, the stall is 6000
                            // − 2000 = 4000 ms. Render priority is higher than the Loaded priority
                            // of the mouse-up clear, so a pending click hierarchy is read first.
                            await application.Dispatcher.InvokeAsync(() => OnUIRecovered(DateTime.Now - startTime),
                                                                     DispatcherPriority.Render);
                        }
                    }
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Runs on a thread-pool thread while the UI is still blocked, so it only logs and touches
        /// neither UI nor statistics.
        /// </summary>
        private void OnUIFrozen()
        {
            var message = $"UI 未响应已超过 {UIFreezingDetectTimeout} 毫秒，正在等待 UI 恢复响应。";
            Log.Info($"[UIFreeze] {message}");
        }

        /// <summary>
        /// Every detected stall is counted, but only long ones are logged or reported. An empty
        /// captured list formats as an empty string, not "null".
        /// </summary>
        private void OnUIRecovered(TimeSpan ellapsed)
        {
            var hierarchy = _lastDownElementHierarchy is null
                ? "null"
                : string.Join(">", _lastDownElementHierarchy.Select(FormatElement));

            // UI 卡住的时长超过预想则会记录到日志
            if (ellapsed.TotalSeconds > 3)
            {
                Log.Warn($"[UIFreeze] UI 已恢复响应，总共卡顿约 {ellapsed.TotalSeconds} 秒。" +
                         (_lastDownElementHierarchy is null
                             ? "卡顿之前没有点击鼠标"
                             : "卡顿之前鼠标按下的 UI 层次结构为：" + hierarchy));
            }

            // 记录卡 UI 时长的指标
            _statistics.FrozenCount++;
            // Includes short stalls of about half a second; FrozenTimespan feeds the stall rate in
            // the shutdown summary.
            _statistics.FrozenTimespan += ellapsed;

            // 上报UI卡顿数据
            if ((ellapsed.TotalSeconds > 3 && _lastDownElementHierarchy != null) || ellapsed.TotalSeconds > 10)
            {
                // Sent when a stall over 3 s followed a mouse press, or when any stall exceeds 10
                // s. For example, a 5 s stall with no press is only logged, while a 5 s stall
                // after a press is logged and reported. LongValue1 carries the process thread
                // count.
                CollectionEs.UIFreezing.Report(new()
                {
                    DataType1 = "Recovered",
                    DataType2 = _lastDownElementHierarchy is null ? "None" : "Hierarchy",
                    DataType3 = CommandOptions.IsCloud ? "Cloud" : "Shell",
                    DoubleValue1 = ellapsed.TotalSeconds,
                    Message = $"UI 已恢复响应，总共卡顿约 {ellapsed.TotalSeconds} 秒",
                    Description = hierarchy ?? string.Empty,
                    //统计线程数
                    LongValue1 = Process.GetCurrentProcess().Threads.Count
                });
            }
        }

        /// <summary>
        /// Fixes the session end and sends one summary. It is skipped when no window ever became
        /// active or the session lasted under a minute.
        /// </summary>
        private void OnReadyShutdown(object? sender, EventArgs e)
        {
            _statistics.SessionEndTime = DateTime.Now;

            if (!_statistics.IsValid)
            {
                return;
            }

            // 上报一次会话的基本状况
            CollectionEs.UIFreezing.Report(new()
            {
                DataType1 = "FrozenStatistics",
                DataType3 = CommandOptions.IsCloud ? "Cloud" : "Shell",
                DataType4 = HardwareRecognizer.IsIwb ? "IWB" : "PC",
                DataType5 = CommandOptions.IsCloud && HardwareRecognizer.IsIwb ? "LongRunning" : "Normal",
                LongValue1 = _statistics.FrozenCount,
                DoubleValue1 = _statistics.FrozenTimespan.TotalSeconds,
                DoubleValue2 = _statistics.SessionLiveTime.TotalSeconds,
                DoubleValue3 = _statistics.FrozenTimeRate,
                Message = $"启动时间: {_statistics.SessionBeginTime:yyyy-MM-dd HH:mm:ss};"
                        + $"关闭时间: {_statistics.SessionEndTime:yyyy-MM-dd HH:mm:ss};"
            });
        }

        /// <summary>
        /// The awaited lambda runs on the dispatcher, and with ConfigureAwait(true) its completion
        /// after the delay must also be dispatched, so a blocked UI thread holds this task back
        /// both before and after the delay. The double await unwraps the Task that InvokeAsync
        /// returns for the async lambda.
        /// </summary>
        private async Task NextForegroundDelay(TimeSpan delay)
        {
            var application = Application.Current;
            // With no Application the plain 2000 ms delay always beats the 2500 ms one, so no
            // stall is ever detected.
            if (application is not null)
            {
                // 通过 UI 线程运行异步基础结构，UI 繁忙时无法调度，将导致此异步基础结构本身无进展
                await await application.Dispatcher.InvokeAsync(async () =>
                {
                    await Task.Delay(delay).ConfigureAwait(true);
                });
                return;
            }

            // 也可能没有 UI 线程，则不要让此函数卡死
            await Task.Delay(delay).ConfigureAwait(true);
        }

        /// <summary>
        /// The reference clock: it runs only on the thread pool, so it finishes on time whatever
        /// the UI thread is doing.
        /// </summary>
        private async Task NextBackgroundDelay(TimeSpan delay)
        {
            // 独立的后台线程，用于判断 UI 线程繁忙时调度的异步基础结构是否一直处于无进展的情况
            await Task.Delay(delay).ConfigureAwait(false);
        }

        private string FormatElement(FrameworkElement element)
        {
            if (string.IsNullOrWhiteSpace(element.Name))
            {
                return $"({element.GetType().Name})";
            }
            else
            {
                return $"{element.Name}({element.GetType().Name})";
            }
        }

        /// <summary>
        /// Moves the preview mouse handlers from the old active window to the new one. Removing
        /// before adding keeps one subscription when a window becomes active again; removing with a
        /// new delegate instance works because delegates compare by target and method.
        /// </summary>
        private void OnActiveWindowChanged(object? sender, ActiveWindowEventArgs e)
        {
            // 切换监听 UI 卡顿的窗口

            e.OldWindow?.RemoveHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(Window_PreviewMouseDown));
            e.OldWindow?.RemoveHandler(UIElement.PreviewMouseUpEvent, new MouseButtonEventHandler(Window_PreviewMouseUp));

            if (e.NewWindow is { } window)
            {
                window.RemoveHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(Window_PreviewMouseDown));
                window.AddHandler(UIElement.PreviewMouseDownEvent, new MouseButtonEventHandler(Window_PreviewMouseDown));
                window.RemoveHandler(UIElement.PreviewMouseUpEvent, new MouseButtonEventHandler(Window_PreviewMouseUp));
                window.AddHandler(UIElement.PreviewMouseUpEvent, new MouseButtonEventHandler(Window_PreviewMouseUp));
                _statistics.IsUiActive = true; // 有活动窗口说明 UI 激活了
            }
        }

        /// <summary>
        /// The chain is walked and copied at press time, because the tree may change before a stall
        /// is reported. Preview events tunnel from the window, so this handler runs before any
        /// child can handle them.
        /// </summary>
        private void Window_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _lastDownElementHierarchy = GetUIHierarchy(e.OriginalSource).ToList();
        }

        /// <summary>
        /// The clear is queued at Loaded priority instead of done at once. Handlers of the same
        /// click that run after this preview handler, and any stall they cause, therefore still see
        /// the press hierarchy.
        /// </summary>
        private void Window_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            ((DispatcherObject)sender).Dispatcher.InvokeAsync(() => _lastDownElementHierarchy = null,
                                                               DispatcherPriority.Loaded);
        }

        /// <summary>
        /// Lazy upward walk that prefers the logical parent and falls back to the visual parent;
        /// nodes that are not FrameworkElements are passed through but not yielded. A source that
        /// is not a DependencyObject yields nothing, which gives an empty, non-null list.
        /// </summary>
        private IEnumerable<FrameworkElement> GetUIHierarchy(object originalSource)
        {
            // 从事件源开始沿逻辑树和可视化树向上遍历
            var current = originalSource as DependencyObject;
            while (current is not null)
            {
                if (current is FrameworkElement element)
                {
                    yield return element;
                }

                current = LogicalTreeHelper.GetParent(current) ?? VisualTreeHelper.GetParent(current);
            }
        }

        /// <summary>
        /// 监视应用程序窗口的帮助类。主要监视活动窗口发生更改的情况。
        /// </summary>
        internal sealed class ApplicationWindowMonitor
        {
            private readonly Application _app;
            private readonly Predicate<Window>? _windowFilter;
            /// <summary>
            /// Polls once a second for an active window. It is started only when no filtered window
            /// exists, and stopped by the first tick that finds one.
            /// </summary>
            private readonly DispatcherTimer _timer;

            /// <summary>
            /// Stays set after that window is deactivated or closed, so ActiveWindowChanged fires
            /// only when a different window becomes active.
            /// </summary>
            private Window? _lastActiveWindow;

            /// <summary>
            /// 构造函数。
            /// </summary>
            /// <param name="app">应用程序。</param>
            /// <param name="windowFilter">窗口过滤委托。</param>
            internal ApplicationWindowMonitor(Application app, Predicate<Window>? windowFilter = null)
            {
                _app = app ?? throw new ArgumentNullException(nameof(app));
                _windowFilter = windowFilter;
                _timer = new DispatcherTimer(DispatcherPriority.Background, app.Dispatcher)
                {
                    Interval = TimeSpan.FromSeconds(1),
                };
                _timer.Tick += Timer_Tick;
                // InvokeAsync always queues, so the first scan runs on the UI thread after the
                // creator has subscribed to ActiveWindowChanged.
                app.Dispatcher.InvokeAsync(InitializeActivation, DispatcherPriority.Send);
            }

            /// <summary>
            /// 激活窗口发生更改事件。
            /// </summary>
            public event EventHandler<ActiveWindowEventArgs>? ActiveWindowChanged;

            /// <summary>
            /// 初始化激活窗口。
            /// </summary>
            private void InitializeActivation()
            {
                // Three cases: an active window is reported at once and watched for deactivation
                // and closing; inactive windows are watched for activation; no windows at all
                // starts polling.
                var windows = _app.Windows.OfType<Window>().Where(FilterWindow).ToList();
                var activeWindow = windows.FirstOrDefault(x => x.IsActive);
                if (activeWindow is null)
                {
                    if (windows.Count == 0)
                    {
                        _timer.Start();
                    }
                    else
                    {
                        foreach (var window in windows)
                        {
                            window.Activated -= Window_Activated;
                            window.Activated += Window_Activated;
                        }
                    }
                }
                else
                {
                    activeWindow.Deactivated -= Window_Deactivated;
                    activeWindow.Closed -= Window_Closed;
                    activeWindow.Deactivated += Window_Deactivated;
                    activeWindow.Closed += Window_Closed;
                    UpdateActiveWindow(activeWindow);
                }
            }

            /// <summary>
            /// 计时器跳动处理程序。
            /// </summary>
            private void Timer_Tick(object? sender, EventArgs e)
            {
                // Once a tick finds an active window, polling stops and window events take over,
                // wired as in InitializeActivation.
                var activeWindow = _app.Windows.OfType<Window>().Where(FilterWindow).ToList().FirstOrDefault(x => x.IsActive);
                if (activeWindow is not null)
                {
                    _timer.Stop();
                    activeWindow.Deactivated -= Window_Deactivated;
                    activeWindow.Closed -= Window_Closed;
                    activeWindow.Deactivated += Window_Deactivated;
                    activeWindow.Closed += Window_Closed;
                    UpdateActiveWindow(activeWindow);
                }
            }

            /// <summary>
            /// 窗口激活时处理程序。
            /// </summary>
            private void Window_Activated(object? sender, EventArgs e)
            {
                // A newly active window is watched for losing focus or closing instead of
                // activation; unsubscribing first keeps each handler attached once.
                var window = (Window)sender!;
                window.Activated -= Window_Activated;
                window.Deactivated -= Window_Deactivated;
                window.Closed -= Window_Closed;
                window.Deactivated += Window_Deactivated;
                window.Closed += Window_Closed;
                UpdateActiveWindow(window);
            }

            /// <summary>
            /// 窗口取消激活时处理程序。
            /// </summary>
            private void Window_Deactivated(object? sender, EventArgs e)
            {
                // Losing focus raises no change. Instead every filtered window, including the one
                // losing focus, is watched for activation again.
                var windows = _app.Windows.OfType<Window>().Where(FilterWindow).ToList();
                foreach (var window in windows)
                {
                    window.Activated -= Window_Activated;
                    window.Deactivated -= Window_Deactivated;
                    window.Closed -= Window_Closed;
                    window.Activated += Window_Activated;
                    window.Closed += Window_Closed;
                }
            }

            /// <summary>
            /// 窗口关闭时处理程序。
            /// </summary>
            private void Window_Closed(object? sender, EventArgs e)
            {
                // The closing window is unhooked and excluded by reference, so it is never hooked
                // again.
                var window = (Window)sender!;
                window.Activated -= Window_Activated;
                window.Deactivated -= Window_Deactivated;
                window.Closed -= Window_Closed;
                var windows = _app.Windows.OfType<Window>().Where(x => (object)x != sender && FilterWindow(x)).ToList();
                if (windows.Count == 0)
                {
                    _timer.Start();
                }
                else
                {
                    foreach (var remainingWindow in windows)
                    {
                        remainingWindow.Activated -= Window_Activated;
                        remainingWindow.Deactivated -= Window_Deactivated;
                        remainingWindow.Closed -= Window_Closed;
                        remainingWindow.Activated += Window_Activated;
                        remainingWindow.Closed += Window_Closed;
                    }
                }
            }

            /// <summary>
            /// 更新激活窗口。
            /// </summary>
            /// <param name="window">窗口。</param>
            private void UpdateActiveWindow(Window window)
            {
                if (window.Equals(_lastActiveWindow))
                {
                    return;
                }
                // The finally block stores the new window even if a subscriber throws, so the next
                // event still names the correct old window.
                try
                {
                    OnActiveWindowChanged(_lastActiveWindow, window);
                }
                finally
                {
                    _lastActiveWindow = window;
                }
            }

            /// <summary>
            /// 过滤窗口。
            /// </summary>
            /// <param name="window">窗口。</param>
            private bool FilterWindow(Window window) => _windowFilter is null || _windowFilter(window);

            /// <summary>
            /// 触发激活窗口发生更改事件。
            /// </summary>
            /// <param name="oldWindow">旧窗口。</param>
            /// <param name="newWindow">新窗口。</param>
            private void OnActiveWindowChanged(Window? oldWindow, Window? newWindow)
            {
                ActiveWindowChanged?.Invoke(this, new ActiveWindowEventArgs(oldWindow, newWindow));
            }
        }

        /// <summary>
        /// OldWindow is null the first time any window becomes active.
        /// </summary>
        internal class ActiveWindowEventArgs : EventArgs
        {
            internal Window? OldWindow { get; }

            internal Window? NewWindow { get; }

            internal ActiveWindowEventArgs(Window? oldWindow, Window? newWindow)
            {
                OldWindow = oldWindow;
                NewWindow = newWindow;
            }
        }
    }
}
