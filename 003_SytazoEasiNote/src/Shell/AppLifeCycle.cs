/*
 * Coordinates the shell's switches between editing and display (teaching) modes and the first
 * launch. Launch picks the first main window from CurrentMode and the command options. Display
 * copies the editing document and settings into the displaying board, then shows the display
 * window. ReturnToEdit undoes this through BackToEditHandler. Each transition raises its
 * Starting/Stopping and Started/Stopped events in a fixed order and reports the new mode to the
 * Cloud through ClientProxy. Ready and IsReady are forwarded to the injected
 * AppMainWindowLifeCycle, while Launched and IsLaunched belong to this class and are awaited by
 * WaitAppLaunched.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Sytazo.Composition;
using Sytazo.EasiNote.Account.Auth.Authenticators;
using Sytazo.EasiNote.Account.Auth.Login;
using Sytazo.EasiNote.Account.Auth.Training;
using Sytazo.EasiNote.Business.Api.Modes;
using Sytazo.EasiNote.Business.DuplexInstance;
using Sytazo.EasiNote.Business.DuplexInstance.Client;
using Sytazo.EasiNote.Business.Modes;
using Sytazo.EasiNote.CollectiveLessonPreparation;
using Sytazo.EasiNote.UI.ShellCore;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;
using Sytazo.Paint;
using Sytazo.Paint.Framework;
using Sytazo.Windows.Native.Win32;
using Rennorex.WeakEvents;

namespace Sytazo.EasiNote.Shell
{
    public class AppLifeCycle : IAppLifeCycle, IAppWorkflow
    {
        /// <summary>
        /// Created in the constructor and used only by ReturnToEdit, which calls its window, board,
        /// storage and UI steps in that order.
        /// </summary>
        private BackToEditHandler BackToEditHandler { get; }
        private AppMainWindowLifeCycle AppMainWindowLifeCycle { get; }

        /// <summary>
        /// Subscriptions go straight to the main window life cycle, so Ready fires on the first
        /// window content render and not at the end of Launch.
        /// </summary>
        public event EventHandler Ready
        {
            add => AppMainWindowLifeCycle.Ready += value;
            remove => AppMainWindowLifeCycle.Ready -= value;
        }

        public bool IsReady => AppMainWindowLifeCycle.IsReady;

        public event EventHandler? Launched;

        /// <summary>
        /// Set only at the end of Launch, before Launched is raised, so WaitAppLaunched can return
        /// at once for late callers.
        /// </summary>
        public bool IsLaunched { get; private set; }
        /// <summary>
        /// True from the start of Launch until just before Launched is raised.
        /// </summary>
        public bool IsLaunching { get; private set; }

        private AppMode _currentMode;

        [Obsolete("优先通过实现IElementInitialize接口进行处理UI元素")]
        public AppMode CurrentMode
        {
            get => _currentMode;
            // Every assignment is logged; Launch, Display, GotoDisplay and ReturnToEdit set it
            // before notifying the Cloud of the mode.
            internal set
            {
                _currentMode = value;
                Log.Info($"[AppLifeCycle] Set AppMode CurrentMode:{value}");
            }
        }

        /// <summary>
        /// Invoked after the strong Exit event when the application exits; WeakExit adds and
        /// removes handlers here.
        /// </summary>
        public WeakEvent<ExitEventArgs> _weakExit = new WeakEvent<ExitEventArgs>();

        private readonly WeakEvent<EventArgs> _weakDisplayStarted = new WeakEvent<EventArgs>();

        private readonly WeakEvent<DisplayStopEventArgs> _weakDisplayStopped = new WeakEvent<DisplayStopEventArgs>();

        public AppLifeCycle(AppMainWindowLifeCycle appMainWindowLifeCycle)
        {
            AppMainWindowLifeCycle = appMainWindowLifeCycle;
            // Activated and Deactivated are relayed with the application's own sender and
            // arguments.
            Application.Current.Activated += (sender, args) => Activated?.Invoke(sender, args);
            Application.Current.Deactivated += (sender, args) => Deactivated?.Invoke(sender, args);
            // The Exit handler is attached in a queued dispatcher callback, not directly in the
            // constructor.
            Application.Current.Dispatcher!.InvokeAsync(() =>
            {
                Application.Current.Exit += (sender, args) =>
                {
                    Log.Info("Application.Current.Exit");
                    // Strong subscribers run before weak ones.
                    Exit?.Invoke(sender, args);
                    _weakExit.Invoke(sender, args);
                };
            });

            BackToEditHandler = new BackToEditHandler();
        }
        
        public event EventHandler? Activated;
        public event EventHandler? Deactivated;

        public event ExitEventHandler? Exit;

        public event ExitEventHandler WeakExit
        {
            // The handler itself is passed as the callback, so the weak event invokes the
            // subscriber's delegate directly.
            add => _weakExit.Add(value, value.Invoke);
            remove => _weakExit.Remove(value);
        }

        #region 授课开始

        public event EventHandler? DisplayStarting;

        public event EventHandler? DisplayStarted;

        public event EventHandler WeakDisplayStarted
        {
            add => _weakDisplayStarted.Add(value, value.Invoke);
            remove => _weakDisplayStarted.Remove(value);
        }

        #endregion

        #region 授课结束

        public event EventHandler<DisplayStopEventArgs>? DisplayStopping;

        public event EventHandler<DisplayStopEventArgs>? DisplayStopped;

        public event EventHandler<DisplayStopEventArgs> WeakDisplayStopped
        {
            add => _weakDisplayStopped.Add(value, value.Invoke);
            remove => _weakDisplayStopped.Remove(value);
        }

        #endregion

        #region 委托事件

        public void RaiseDisplayStarting()
        {
            DisplayStarting?.InvokeOneByOneSafely(this, EventArgs.Empty);
        }

        public void RaiseDisplayStarted()
        {
            // Strong subscribers are notified first, then the weak list.
            DisplayStarted?.InvokeOneByOneSafely(this, EventArgs.Empty);
            _weakDisplayStarted.Invoke(this, EventArgs.Empty);
        }

        public void RaiseDisplayStopping(bool isExiting = false)
        {
            DisplayStopping?.InvokeOneByOneSafely(this, new DisplayStopEventArgs(isExiting));
        }

        public void RaiseDisplayStopped(bool isExiting = false)
        {
            DisplayStopped?.InvokeOneByOneSafely(this, new DisplayStopEventArgs(isExiting));
            // Weak subscribers get their own DisplayStopEventArgs instance carrying the same
            // isExiting flag.
            _weakDisplayStopped.Invoke(this, new DisplayStopEventArgs(isExiting));
        }

        #endregion

        /// <summary>
        /// 授课模式：上课
        /// </summary>
        public async Task Display(int index)
        {
            // Display is refused while the collective lesson preparation manager reports HasInit,
            // so no event or mode change happens in that case.
            var manager = Container.Current.Get<ICollectiveLessonPreparationManager>();

            //如果集备中没有关闭，不能从编辑进入上课，直接阻塞跳入
            if (manager.HasInit)
            {
                return;
            }


            var editingBoard = EN.EditingBoardApi;

            //准备授课窗口
            var displayWindow = InternalApi.UI.DisplayWindow;

            var displayingBoard = EN.DisplayingBoardApi;

            //切换到授课模式按钮是否可用
            RaiseDisplayStarting();

            //切换到编辑模式
            ENBoardModes.SwitchMode(editingBoard, ENModeEnum.Edit);

            //切换授课模式
            Application.Current.MainWindow = displayWindow;

            Console.WriteLine(displayWindow.GetHashCode());
            // The board is loaded before the display window is shown, so the window first appears
            // with the editing document at the requested slide.
            LoadDisplayingBoard(index);

            //内部记录标记
            CurrentMode = AppMode.Display;

            //Client通知Cloud当前模式变更为授课
            ClientProxy.Instance.Notify("AppModeChange", CurrentMode);

            //显示授课窗口，并隐藏编辑窗口
            await WindowShowCloseHelper.ShowVisibly(displayWindow, false);

            //切换到授课黑板画笔工具
            ENBoardModes.SwitchMode(displayingBoard, ENModeEnum.Edit);

            //授课黑板切换至授课模式
            Log.Info($"[AppLifeCycle] [Display] [AppMode] Into Display Mode.");

            // Raised only after the window is shown and the displaying board's tool mode is set.
            RaiseDisplayStarted();
            
            // 如果是初课：此时更新特性entry配置才会有临时特性生效
            InvokeOnceHelper.InvokeOnce("AppLifeCycleDisplayUpdateFeatureEntryConfigurationByLocal", () =>
            {
                // Passed through a fixed key to InvokeOnceHelper, so later Display calls reuse the
                // same key.
                TrainingSchoolEntryFactory.Provider.UpdateFeatureEntryConfigurationByLocal();
            });

            //延时隐藏编辑窗口，否则画笔画线延迟.
            Application.Current.Dispatcher.InvokeAsync(async () =>
            {
                // When the edit window was never loaded there is nothing to hide, and the display
                // window keeps the state set above.
                if (InternalApi.UI.IsEditWindowLoaded)
                {
                    var editWindow = InternalApi.UI.EditWindow;
                    // The display window is kept on top while the edit window is hidden, then
                    // released after 500 ms and given activation and focus.
                    displayWindow.Topmost = true;
                    await WindowShowCloseHelper.ShowInvisibly(editWindow);
                    await Task.Delay(500);
                    displayWindow.Topmost = false;
                    displayWindow.Activate();
                    displayWindow.Focus();
                }
            });
        }

        /// <summary>
        /// 把编辑黑板的文稿和设置加载到授课黑板
        /// </summary>
        private static void LoadDisplayingBoard(int index)
        {
            var editingBoard = EN.EditingBoardApi;
            var editingBoardSettings = editingBoard.Board.BoardSettings;

            var displayingBoard = EN.DisplayingBoardApi;
            var displayingBoardSettings = displayingBoard.Board.BoardSettings;

            //准备授课黑板
            InternalApi.Storage.DisplayingOriginalModel = null;
            // The stored original model is cleared and courseware is synced before the model is
            // taken from the editing board.
            InternalApi.Courseware.Sync(SyncTrigger.Unknown);
            //获取文稿
            var model = editingBoard.GetStorageModel().Model;

            //更新黑板设置
            displayingBoardSettings.UpdateBoardSettings(editingBoardSettings);
            //加载文稿
            Log.Info($"[AppLifeCycle] [Display] Load Editing Model.");
            // Settings are copied before Load; index is the slide to show, and Launch and
            // GotoDisplay pass 0.
            displayingBoard.Load(model, index);
        }

        /// <summary>
        /// 切回编辑
        /// </summary>
        public async Task ReturnToEdit(bool silent = false)
        {
            // A silent return, or one with storage already opened, skips asking the Cloud for its
            // tab window.
            if (!InternalApi.Storage.IsOpened && !silent)
            {
                if (ClientProxy.Instance.ServerProcessID is { } processId)
                {
                    // Lets the Cloud server process bring a window to the foreground before it is
                    // asked to show its tab window.
                    User32.AllowSetForegroundWindow((uint)processId);
                }

                ClientProxy.Instance.Notify("ShowTabWindow", null);
            }

            // The edit window is built before DisplayStopping fires, so stopping handlers can
            // reach it.
            await InternalApi.UI.BuildEditWindow();
            RaiseDisplayStopping();

            BackToEditHandler.ReadyEditWindow();
            await BackToEditHandler.ReadyEditingBoard(silent);
            // The mode flips to Edit only after the editing board is ready, and before the Cloud
            // is told.
            CurrentMode = AppMode.Edit;
            //Client通知Cloud当前模式变更为编辑
            ClientProxy.Instance.Notify("AppModeChange", CurrentMode);

            BackToEditHandler.ReadyEditingStorage();

            Log.Info("[AppMode] Return To Edit Mode.");
            RaiseDisplayStopped();

            await BackToEditHandler.BackToEditUI();

            // The displaying board is cleared last, after the editing UI is back.
            EN.DisplayingBoardApi.ClearBoard();
        }
        
        /// <summary>
        /// 启动软件
        /// </summary>
        public async void Launch()
        {
            Log.Info($"[AppLifeCycle] Launch. CurrentMode:{CurrentMode}");
            AppMonitor.OnStarting();
            // Launch is async void, so callers learn of completion only through Launched,
            // IsLaunched or WaitAppLaunched.
            IsLaunching = true;
            global::EasiNote.DoubleScreen.MultiScreenExtension.UpdateDoubleScreenMode();
            //信鸽登录
            AccountLoginFactory.ShellLoginProvider.LoginWithCache(new ShellCacheAuthenticator());

            // The file the Shell is started with ("<file> --Shell --StartupModes <mode>") is read
            // into the editing board.
            if (!string.IsNullOrWhiteSpace(EN.CommandOptions.FilePath))
            {
                // The file is opened before the mode branch, so both the display and edit paths
                // see it in the editing board.
                InternalApi.Storage.OpenEnb(EN.CommandOptions.FilePath, null, false);
            }

            // The Cloud pre-starts the Shell of a Display start as ControlPanel: it launches into display.
            if (CurrentMode == AppMode.ControlPanel)
            {
                // ControlPanel is never kept as a mode here: it becomes Display, and the Cloud is
                // told before the display branch below runs.
                CurrentMode = AppMode.Display;
                ClientProxy.Instance.Notify("AppModeChange", CurrentMode);
            }

            if (CurrentMode == AppMode.Display)
            {
                // The display board shows the file opened above, as entering display from editing does.
                LoadDisplayingBoard(0);

                if (EN.CommandOptions.GetSubMode() == "Desktop")
                {
                    Log.Info($"[AppLifeCycle.Launch] Desktop");
                    Application.Current.MainWindow = InternalApi.UI.DisplayWindow;
                    //显示主窗口
                    await ShowMainWindow(true);

                    // In Desktop sub-mode the window is shown invisibly and then minimized with
                    // the DesktopSubMode argument; only DisplayStarted is raised, not
                    // DisplayStarting.
                    ENCommands.MiniSizeWindow.Execute(EN.CommandOptions.DesktopSubMode);
                    RaiseDisplayStarted();
                }
                else
                {
                    Log.Info($"[AppLifeCycle.Launch] Display");
                    RaiseDisplayStarting();

                    if (InternalApi.UI.IsDisplayWindowInitialized)
                    {
                        // The display window is expected not to exist yet at this point; if it
                        // does, a debugger break and a warning are issued, and launch continues.
                        Debugger.Break();
                        Log.Warn("授课窗口启动时机异常！！");
                    }

                    Application.Current.MainWindow = InternalApi.UI.DisplayWindow;
                    //显示主窗口
                    await ShowMainWindow();

                    RaiseDisplayStarted();
                }
            }
            else
            {
                Log.Info($"[AppLifeCycle.Launch] Edit");
                // BuildEditWindow returns the window, which becomes MainWindow before
                // ShowMainWindow reads it.
                Application.Current.MainWindow = await InternalApi.UI.BuildEditWindow();
                //显示主窗口
                await ShowMainWindow();

                ENBoardModes.SwitchMode(EN.EditingBoardApi, ENModeEnum.Edit);

                InternalApi.PropertyEditor.Execute();

                //准备上课的命令行参数
                var commandLineArgs = Environment.GetCommandLineArgs();
                // The Cloud's "--ExtensionCommand TakeSlideOfEnbx --ExtensionCommandParams <outDir>"
                // takes the slides of the file opened above through the same -t path, without a width.
                if (EN.CommandOptions.ExtensionCommand == "TakeSlideOfEnbx")
                {
                    // Rebuilt layout: [0] executable, [3] "-t", [4] file, [5] output directory; it
                    // has six entries, so no width is given and slides keep their default size.
                    commandLineArgs = new[] { commandLineArgs[0], "--Shell", "--Silence", "-t", EN.CommandOptions.FilePath ?? string.Empty, EN.CommandOptions.ExtensionCommandParams ?? string.Empty };
                }

                // Expected layout: argument 3 is "-t", 4 is the .enb file, 5 is the output
                // directory, and an optional 6 is the image width.
                if (commandLineArgs.Length >= 6 && commandLineArgs[3] == "-t")
                {
                    // A file given at launch is already open.
                    if (commandLineArgs[4] != EN.CommandOptions.FilePath)
                    {
                        InternalApi.Storage.OpenEnb(commandLineArgs[4], null, false);
                    }

                    // Snapshots are taken once, two seconds after launch; the first tick stops the
                    // timer.
                    var timer = new DispatcherTimer
                        {
                            Interval = TimeSpan.FromSeconds(2)
                        }
                        ;

                    timer.Tick += (sender, eventArgs) =>
                    {
                        timer.Stop();
                        var rootPath = commandLineArgs[5];
                        // The output directory is created when missing, so TakeSlide writes into
                        // an existing folder.
                        if (!Directory.Exists(rootPath))
                        {
                            Directory.CreateDirectory(rootPath);
                        }

                        var count = 0;
                        foreach (var slide in EN.EditingBoardApi.Board.Slides)
                        {
                            // Files are named by position: Slide_0.png, Slide_1.png and so on, in
                            // the board's slide order.
                            var snapPath = Path.Combine(rootPath, $"Slide_{count}.png");
                            // With exactly seven arguments a slide is written only if the width
                            // parses; otherwise the slide is skipped. Any other length takes the
                            // default-size snapshot.
                            if (commandLineArgs.Length == 7)
                            {
                                if (double.TryParse(commandLineArgs[6], out var parseResult))
                                {
                                    // Height keeps the slide's aspect ratio: for a 1600×900 slide
                                    // and width 1920, the height is (int)(900*1920/1600) = 1080.
                                    Size snapSize = new(parseResult, (int)(slide.Height * parseResult / slide.Width));
                                    slide.TakeSlide(snapPath, snapSize);
                                }
                            }
                            else
                            {
                                slide.TakeSlide(snapPath);
                            }

                            count++;
                        }
                    };

                    timer.Start();
                }
            }

            // The monitor calls and flags are updated before Launched, so handlers see IsLaunched
            // true and IsLaunching false.
            AppMonitor.OnLaunched();
            AppMonitor.OnStarted();
            IsLaunched = true;
            IsLaunching = false;
            // Exceptions thrown by Launched handlers are logged and not rethrown out of the async
            // void method.
            try
            {
                Launched?.Invoke(this, EventArgs.Empty);
            }
            catch (Exception e)
            {
                Log.Error("[AppLifeCycle.Launched] Error:", e);
            }
        }

        async Task ShowMainWindow(bool showOutSide = false)
        {
            // The window is shown invisibly when asked to (Desktop launch) or when the Placement
            // option is "Outside"; otherwise it is shown visibly.
            if (showOutSide || EN.CommandOptions.Placement == "Outside")
            {
                await WindowShowCloseHelper.ShowInvisibly(Application.Current.MainWindow);
            }
            else
            {
                await WindowShowCloseHelper.ShowVisibly(Application.Current.MainWindow, false);
            }
        }

        /// <summary>
        /// 进入上课
        /// </summary>
        public async Task GotoDisplay()
        {
            // Returns at once if already in Display, so repeated calls raise no events.
            if (CurrentMode == AppMode.Display)
            {
                return;
            }

            var docId = EN.Document.DocumentId;
            // With a document id the full Display(0) path runs; without one only the flag, the
            // display window and the start events are handled, and no board is loaded.
            if (!string.IsNullOrWhiteSpace(docId))
            {
                Log.Info($"[AppLifeCycle] GotoDisplay. 有课件 {docId}");
                await Display(0);
            }
            else
            {
                Log.Info($"[AppLifeCycle] GotoDisplay. 无课件。");
                //编辑模式没有有课件到授课模式无需切换
                CurrentMode = AppMode.Display;
                RaiseDisplayStarting();

                Application.Current.MainWindow = InternalApi.UI.DisplayWindow;
                await WindowShowCloseHelper.ShowVisibly(Application.Current.MainWindow, false);

                RaiseDisplayStarted();
            }
        }

        /// <summary>
        /// 仅用于上课窗口内部异常时，发送关闭日志
        /// 上层通过判断是否授课相关方法调用顺序，屏蔽近期发送的关闭日志
        /// </summary>
        public void RaiseDisplayStopWhenShutdownDisplay()
        {
            // Both stop events carry isExiting true, so handlers can tell this shutdown path from
            // a normal return to editing.
            RaiseDisplayStopping(isExiting:true);
            RaiseDisplayStopped(isExiting:true);
        }

        /// <summary>
        /// 等待 Launched 事件。
        /// </summary>
        public async ValueTask WaitAppLaunched()
        {
            // The handler is added before IsLaunched is checked, so a Launched raised between the
            // check and the subscription is not missed.
            var taskCompletionSource = new TaskCompletionSource();

            void Handler(object? sender, EventArgs args)
            {
                Launched -= Handler;
                // TrySetResult keeps a second invocation from throwing.
                taskCompletionSource.TrySetResult();
            }

            Launched += Handler;
            if (IsLaunched)
            {
                // Already launched: the unused handler is removed and the method returns without
                // waiting.
                Launched -= Handler;
                return;
            }

            await taskCompletionSource.Task;
        }
    }
}
