/*
 * Starts the cloud process as a per-user single instance and routes each launch, first or
 * repeated, into a display, desktop, editor or background mode. App waits for the StartupManager
 * task, runs it on a thread-pool thread, and then resolves AppLifeCycle from the container once
 * the startup task named after AppLifeCycle has finished. AppLifeCycle uses two completion
 * sources. The first opens when the quick start of an empty note is done or skipped. The second
 * opens when the first launch has finished, and command lines from later instances wait on it
 * before they are replayed through the same mode routing. FileOpenOptionsContext holds at most one
 * pending file, and every open attempt clears it.
 */
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.Courseware.Cloud;
using Sytazo.EasiNote.Business.Courseware.Cloud.Models;
using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.EasiNote.Business.LifeCycle.Cloud;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.IO;
using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.EasiNote.Extensions;
using Sytazo.EasiNote.Extensions.EasiNote5C;
using Sytazo.Windows;
using Sytazo.Windows.Localization;
using Sytazo.Windows.Threading;
using Sytazo.EasiNote.Utils;
using Sytazo.EasiNote.Customs;
using Sytazo.GurnetUI.Controls;
using Sytazo.GurnetUI.EasiNote;
using Sytazo.Threading.Reentrancy;
using Sytazo.EasiNote.UI.Tray;

namespace Sytazo.EasiNote.Cloud;

/// <summary>
/// App.xaml 的交互逻辑
/// </summary>
public partial class App : SingleInstanceApp
{
    /// <summary>
    /// 用于当前 App 唯一性标记的长字符串，通过这个名字判断当前 App 是否已经在运行了
    /// </summary>
    public static string UniqueAppName { get; } = $"{CustomEdition.Current.Info.ProcessPipeName}_{Environment.UserName}";

    /// <summary>
    /// Completed only after StartupManager.Run returns, which lets both OnStartup and
    /// second-instance handling wait for startup to finish. If the startup task or Run throws,
    /// SetResult is never reached and all waiters stay pending.
    /// </summary>
    private readonly TaskCompletionSource<StartupManager> _startupCompletionSource;
    /// <summary>
    /// Cached after the first resolution. Callers that arrive before it is set each resolve
    /// AppLifeCycle from the container themselves.
    /// </summary>
    private AppLifeCycle? _appLifeCycle;

    public App(Task<StartupManager> startupManagerTask) : base(UniqueAppName, SingleInstanceOptions.CurrentUser)
    {
        AppMonitor.OnConstructing();

        // The completion source must exist before OnStartupManagerInit starts, because that method
        // completes it.
        _startupCompletionSource = new TaskCompletionSource<StartupManager>();
        OnStartupManagerInit(startupManagerTask);

        ActivatedOnOtherInstanceStartingUp = false;

        // Every notification from a later instance goes through this queue instead of calling
        // HandleOtherInstanceStartup directly.
        var executionQueue = new QueueReentrancyTask<OtherInstanceStartedUpEventArgs, object>(HandleOtherInstanceStartup);
        OtherInstanceStartedUp += (_, args) =>
        {
            // The returned task is not awaited, so the event handler returns at once.
            executionQueue.InvokeAsync(args!);
        };

        AppMonitor.OnConstructed();
    }

    /// <summary>
    /// Being async void, any exception here is not observed through a task.
    /// </summary>
    private async void OnStartupManagerInit(Task<StartupManager> startupManagerTask)
    {
        var startupManager = await startupManagerTask.ConfigureAwait(false);
        // Run executes on a thread-pool thread so the calling thread is not held while startup
        // work runs.
        await Task.Run(() => startupManager.Run());
        _startupCompletionSource.SetResult(startupManager);
    }
    protected override async void OnStartup(StartupEventArgs e)
    {
        // WPF's startup event returns at this await. base.OnStartup runs later, on the captured
        // context, once AppLifeCycle is available.
        var appLifeCycle = await WaitForAppLifeCycleAsync();
        base.OnStartup(e);
        appLifeCycle.OnStartup();
    }

    protected override void OnExit(ExitEventArgs e)
    {
        Business.Communication.CloudCommunication.Instance.Stop();
        AppMonitor.OnExited();
        base.OnExit(e);
    }

    /// <summary>
    /// Typed as object to fit the queue's generic signature. The argument is cast back, and null is
    /// returned because the queue expects a result.
    /// </summary>
    private async Task<object?> HandleOtherInstanceStartup(object? e)
    {
        var appLifeCycle = await WaitForAppLifeCycleAsync();
        await appLifeCycle.HandleOtherInstanceStartedUp((OtherInstanceStartedUpEventArgs) e!).ConfigureAwait(false);
        return null;
    }

    private void App_OnSessionEnding(object sender, SessionEndingCancelEventArgs e)
    {
        // Only on IWB hardware is the cached account configuration cleared when the session ends.
        if (HardwareRecognizer.IsIwb)
        {
            Account.Native.AccountNativeFactory.AccountConfiguration?.ClearConfiguration();
        }
    }

    private async Task<AppLifeCycle> WaitForAppLifeCycleAsync()
    {
        if (_appLifeCycle is not null)
        {
            return _appLifeCycle;
        }

        // First wait for the whole StartupManager to be available, then for its AppLifeCycle
        // startup task, and only then ask the container for the instance.
        var startupManager = await _startupCompletionSource.Task.ConfigureAwait(false);
        await startupManager.WaitStartupTaskAsync(nameof(AppLifeCycle)).ConfigureAwait(false);
        _appLifeCycle = Composition.Container.Current.Get<AppLifeCycle>();
        return _appLifeCycle;
    }

    protected override void OnWaitForConnectionException(Exception? exception)
    {
        base.OnWaitForConnectionException(exception);
        Log.Error($"[{nameof(SingleInstanceApp)}] Cloud {nameof(OnWaitForConnectionException)} 单例功能将失效，无法再通过桌面图标启动程序 {exception!.Message}", exception);
    }
}

/// <summary>
/// Drives the first launch and later relaunch requests. Both paths share FileOpenContext and are
/// gated by the two completion sources below.
/// </summary>
internal sealed class AppLifeCycle
{
    /// <summary>
    /// Opened immediately for the Desktop sub mode, silent start, or Edit mode with no file.
    /// Otherwise it opens after EnsureOneEmptyEasiNote ends. SetResult is used, so each Launch must
    /// reach exactly one of these paths.
    /// </summary>
    private readonly TaskCompletionSource _completionSource = new TaskCompletionSource();

    /// <summary>
    /// Opened with TrySetResult by each branch of LaunchInner. A mode string outside the four
    /// handled cases leaves it pending, and then HandleOtherInstanceStartedUp waits indefinitely.
    /// </summary>
    private readonly TaskCompletionSource _launchCompletionSource = new TaskCompletionSource();

    /// <summary>在此方法中完成 App 的整个启动任务。在此方法内，不会因为配置文件而延迟或重复启动任何对象，这些对象应当作为 Bootstrapper 中的任务，启动动态加载。</summary>
    internal async Task Launch()
    {
        AppMonitor.OnStarting();
        // The same provider instance is exposed through CloudApi and the container, so later login
        // and window code reaches one tray service.
        var notifyProvider = new NotifyIconService();
        CloudApi.NotifyIconProvider = notifyProvider;
        Composition.Container.Current.Set<INotifyProvider>(() => notifyProvider);
        AppMonitor.OnNotifyIconFinished();

        // Legacy projection devices are forced to Display regardless of the command line.
        var mode = GetAppStartMode();

        var isSilence = EN.CommandOptions.IsSilence;
        var subMode = EN.CommandOptions.GetSubMode();
        if (subMode != "Desktop")
        {
            // ConfigureAwait(true) keeps the rest of Launch on the calling context for the UI
            // steps that follow.
            await QuickStart(isSilence, mode).ConfigureAwait(true);
        }
        else
        {
            // 如果是桌面模式就不需要快速创建了，直接设置为完成
            _completionSource.SetResult();
        }

        AppMonitor.OnCoreExtensionLoaded();
        AppMonitor.OnServerModuleLoaded();
        AppMonitor.OnLaunching();

        // Depending on the mode, this waits on _completionSource, so it cannot finish before the
        // quick start releases it.
        await LaunchInner(isSilence, mode);

        AppMonitor.OnLaunched();

        //main显示前先初始化托盘,避免托盘阻碍main交互及影响popup提示
        notifyProvider.InitTrayViewDelay();

        AppMonitor.OnStarted();
    }

    private async Task QuickStart(bool isSilence, string mode)
    {
        var options = EN.CommandOptions;

        // 静默启动时不允许打开文件（必须要先处理静默模式，否则文件打开引擎不生效）
        if (!isSilence)
        {
            FileOpenContext.AnalyzeOptions(options);
            // Startup-mode handling runs after the file is analysed, so
            // FileOpenContext.NeedOpenFile is already settled by the check below.
            await StartupMode.StartupModeHandlerFactory.HandleAsync(options).ConfigureAwait(true);

            //只有启动方式为黑板 编辑模式且无需打开课件的时候不等待，从而提前展示黑板
            if (mode == "Edit" && !FileOpenContext.NeedOpenFile)
            {
                _completionSource.SetResult();
                // Not awaited. With shouldDelay true, Edit mode only schedules the creation.
                EnsureOneEmptyEasiNote(mode, true); // 后台创建一个黑板
            }
            else
            {
                // ContinueWith fires whether creation succeeds or fails, so a failed creation
                // still releases the launch. QuickStart returns before creation ends.
                EnsureOneEmptyEasiNote(mode).ContinueWith(_ =>
                {
                    _completionSource.SetResult();
                });
            }
        }
        else
        {
            // 静默启动时让后台的 Client 自己在 ClientCore 构造函数中搞,这里标记为 1 完成状态即可
            _completionSource.SetResult();
        }
    }

    /// <summary>
    /// Display creates a control-panel note with the current sub mode, CloudOnly creates nothing,
    /// and any other mode creates an Edit note, delayed or awaited.
    /// </summary>
    private async Task EnsureOneEmptyEasiNote(string mode, bool shouldDelay = false)
    {
        if (mode == "Display")
        {
            await ClientCreator.WaitNewEmptyEasiNoteAsync(AppMode.ControlPanel, EN.CommandOptions.GetSubMode());
        }
        else if (mode != "CloudOnly")
        {
            if (shouldDelay)
            {
                //长户后台启1个空白文件.桌面模式启动不需要默认创建空白白板
                ClientCreator.DelayCreatingNewEmptyEasiNote(AppMode.Edit, true);
            }
            else
            {
                await ClientCreator.WaitNewEmptyEasiNoteAsync(AppMode.Edit, true);
            }
        }
    }

    [UITimeoutIgnore]
    private async Task LaunchInner(bool isSilence, string mode)
    {
        // Cached login is skipped when the custom startup mode is Courseware, compared ignoring
        // case.
        if (!Customs.FeatureControllers.EvidenceData.CustomStartupModeData.CustomStartupMode.IsEqualIgnoreCase("Courseware"))
        {
            CloudStartRecorder.Record(CloudStartRecordStep.AuthStart);
            await Account.Auth.Login.AccountLoginFactory.CloudLoginProvider.LoginWithCache(Account.Auth.Authenticators.CloudCacheAuthenticator.EarlierCloudCacheAuthenticator);
            CloudStartRecorder.Record(CloudStartRecordStep.AuthEnd);
        }

        // Computed before mode is rewritten. For example, Display with sub mode Desktop sets the
        // flag, forces UI launch even when silent, and becomes "Desktop" below.
        var isLaunchOnIwbDesktopModeForLegacyProjectionDevices = mode == "Display" && EN.CommandOptions.GetSubMode() == "Desktop";
        if (mode == "Display" && EN.CommandOptions.GetSubMode() == "PushAndPullBlackboard")
        {
            mode = "CloudOnly";
        }

        if (isSilence && !isLaunchOnIwbDesktopModeForLegacyProjectionDevices)
        {
            _launchCompletionSource.TrySetResult();
        }
        else
        {
            AppMonitor.OnStartingUI();

            if (isLaunchOnIwbDesktopModeForLegacyProjectionDevices)
            {
                mode = "Desktop";
            }

            // There is no default branch. Any other mode skips UI launch and never sets
            // _launchCompletionSource.
            switch (mode)
            {
                case "Display": // 带启动的黑板  会默认带着 显示白板，聚焦一笔的选项
                    await LaunchOnIwbWithPreStartedClient();
                    break;
                case "Desktop": //桌面模式
                    await LaunchDesktopOnIwbWithPreStartedClient();
                    break;
                case "Edit": // 编辑
                    await LaunchOnPcWithPreStartedClient();
                    break;
                case "CloudOnly": //锁屏后台
                    _launchCompletionSource.TrySetResult();
                    break;
            }
        }

        if (mode == "CloudOnly")
        {
            await EasiNote5CCloudModeHandler.HandleSubmode(EN.CommandOptions.GetSubMode(), EN.CommandOptions.DisplayWindowInitMonitorInfo);
        }
        SplashWindowHelper.HideSplashWindow();
        Log.Info($"[StartArgs]{EN.CommandOptions}");
    }

    /// <summary>
    /// Waits for the pre-created client first. Errors are logged and swallowed, and finally still
    /// opens the launch gate so later instances are not blocked.
    /// </summary>
    private async Task LaunchOnIwbWithPreStartedClient()
    {
        await _completionSource.Task;
        try
        {
            await LaunchOnIwb().ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Log.Info("Launch On Iwb Error", e);
        }
        finally
        {
            _launchCompletionSource.TrySetResult();
        }
    }

    /// <summary>
    /// Does not wait on _completionSource. The Desktop mode comes from the Desktop sub mode, for
    /// which Launch already set it.
    /// </summary>
    private async Task LaunchDesktopOnIwbWithPreStartedClient()
    {
        try
        {
            var options = EN.CommandOptions;
            await LaunchDesktopOnIwb(options).ConfigureAwait(false);
        }
        catch (Exception e)
        {
            Log.Info("Launch On Iwb Error", e);
        }
        finally
        {
            _launchCompletionSource.TrySetResult();
        }
    }

    private async Task LaunchOnPcWithPreStartedClient()
    {
        if (InternalApi.Account.IsAuth && FileOpenContext.NeedOpenFile)
        {
            // A logged-in user with a file gets the editing window before the quick start is
            // awaited.
            await CloudApi.NotifyIconProvider.BizWindowProvider.ShowEditingCloudWindowAsync(false);
        }

        await _completionSource.Task;
        try
        {
            await LaunchOnPC();
        }
        catch (Exception e)
        {
            Log.Warn("Launch On PC Error", e);
        }
        finally
        {
            _launchCompletionSource.TrySetResult();
        }
    }

    private async Task LaunchOnPC()
    {
        // 如果强制无登录， 需要放到预览课件窗口中
        if (!InternalApi.Account.IsAuth)
        {
            // Not awaited: CheckPreviewCourseware returns at once, and the preview dialog runs in
            // the background.
            CheckPreviewCourseware(LaunchOnIwb, LaunchOnPcWithLogout);
        }
        else
        {
            await LaunchOnPcWithLogin();
        }
    }

    private string GetAppStartMode()
    {
        var mode = EN.CommandOptions.GetStartMode();
        if (ProjectionApi.IsLegacyProjectionDevice())
        {
            mode = "Display";
        }
        return mode;
    }

    private async Task LaunchOnIwb()
    {
        // The file argument is cleared whether or not opening was allowed, so it is tried only
        // once.
        if (FileOpenContext.NeedOpenFile)
        {
            if (CanOpenFile(NotifyClientShowCopyRightProtectionHint))
            {
                await CloudCoursewareOpenProvider.ActiveOrNewDisplay(FileOpenContext.OpenLocalFileArguments);
            }
            FileOpenContext.ClearOpenLocalFileArgument();
        }
        else
        {
            await ServerOperator.ActiveOrNewDisplay();
        }
    }

    // 桌面模式启动时默认不创建白板,返回UI上下文等待客户端主动拉取
    private async Task LaunchDesktopOnIwb(Options options)
    {
        // When a file is pending, nothing is shown here.
        if (!FileOpenContext.NeedOpenFile)
        {
            await ServerOperator.ShowDisplayDesktopGently(options);
        }
    }

    private async Task LaunchOnPcWithLogin()
    {
        if (FileOpenContext.NeedOpenFile)
        {
            // Uses the delayed hint because the PC hub window may not be visible yet at launch.
            if (CanOpenFile(ShowCopyRightProtectionHintWithDelay))
            {
                await CloudCoursewareOpenProvider.ActiveOrNewEditor(FileOpenContext.OpenLocalFileArguments);
            }

            FileOpenContext.ClearOpenLocalFileArgument();
        }
        else
        {
            AppMonitor.OnWindowShowing();
            await CloudApi.NotifyIconProvider.BizWindowProvider.ShowEditingCloudWindowAsync(false);
        }
    }

    private void LaunchOnPcWithLogout()
    {
        // PC 无登录 需要展示登录窗体的特殊处理
        CloudApi.NotifyIconProvider.ShowPcLoginWindowWithCloseAction(async () =>
        {
            // Auth is checked again when the login window closes. Closing without logging in does
            // nothing more.
            if (InternalApi.Account.IsAuth)
            {
                await LaunchOnPcWithLogin();
            }
        });
    }

    /// <summary>
    /// Set inside the background task and cleared in finally. While it is true, further preview
    /// requests return without showing a dialog.
    /// </summary>
    private bool _isRequestingPreview;
    private void CheckPreviewCourseware(Func<Task> launchOnIwb, Action launchWithLogout)
    {
        // With no file to preview, the login path runs directly.
        if (!FileOpenContext.NeedOpenFile)
        {
            launchWithLogout.Invoke();
            return;
        }

        if (_isRequestingPreview)
        {
            return;
        }
        // Fire-and-forget: the caller continues without waiting for the user's choice.
        _ = Task.Run(async () =>
        {
            _isRequestingPreview = true;
            try
            {
                var errorMessageViewModel = new GurnetMessageViewModel()
                {
                    PrimaryButtonText = Lang.Get("Lang.Hint.PreviewCoursewareYes"),
                    SecondaryButtonText = Lang.Get("Lang.Hint.PreviewCoursewareNo"),
                    Title = Lang.Get("Lang.Hint.PreviewCoursewareContent"),
                };

                // 弹窗代码
                bool result = false;
                var dispatcher = Application.Current?.Dispatcher;
                // With no dispatcher, result stays false and the flow takes the re-login branch.
                if (dispatcher != null)
                {
                    // InvokeAsync with an async lambda yields an operation wrapping a Task<bool>.
                    // The first await gets that task, and the second gets the choice, so the
                    // dialog runs on the UI thread.
                    result = await await dispatcher.InvokeAsync(async () =>
                    {
                        // Falls back to the editing login window as owner when there is no main
                        // window.
                        var window = Application.Current?.MainWindow ??
                                Composition.Container.Current.Get<INotifyProvider>().BizWindowProvider.EditingLoginWindow;

                        var dialogResult = (await EN.Notification.ShowMessageContentDialogAsync(errorMessageViewModel, window)).Result;
                        // A closed dialog (null result) counts as declining the preview.
                        return dialogResult.HasValue && dialogResult.Value;
                    });
                }

                //用户点击了预览
                if (result)
                {
                    // Runs after the dispatcher await, on the pool thread of this task rather than
                    // the UI thread.
                    await launchOnIwb.Invoke();
                }
                else
                {
                    //用户点击了重新登录
                    if (!EN.Account.IsAuth)
                    {
                        launchWithLogout.Invoke();
                    }
                }
            }
            finally
            {
                _isRequestingPreview = false;
            }
        }).ConfigureAwait(false);
        return;

    }

    /// <summary>
    /// Parameterless form matching Func&lt;Task&gt;, used as the preview action for later instances
    /// with an empty sub mode.
    /// </summary>
    private Task InstanceOnIwb()
    {
        return InstanceOnIwb(string.Empty);
    }

    private async Task InstanceOnIwb(string subMode)
    {
        if (FileOpenContext.NeedOpenFile)
        {
            if (CanOpenFile(ShowCopyRightProtectionHint))
            {
                // Unlike the first launch, IWB windows are hidden before the file opens.
                CloudApi.NotifyIconProvider.HideIWBWindows();
                await CloudCoursewareOpenProvider.ActiveOrNewDisplay(FileOpenContext.OpenLocalFileArguments);
            }
            FileOpenContext.ClearOpenLocalFileArgument();
        }
        else
        {
            await ServerOperator.ActiveOrNewDisplay(subMode);
        }
    }

    private async Task InstanceDesktopOnIwb(Options options)
    {
        if (!FileOpenContext.NeedOpenFile)
        {
            await ServerOperator.ShowDisplayDesktopGently(options);
        }
    }

    private async Task InstanceOnPcWithLogin(bool needDelay)
    {
        if (FileOpenContext.NeedOpenFile)
        {
            // needDelay is true only when reached through the login window, so the hint waits for
            // the PC hub.
            if (CanOpenFile(needDelay ? ShowCopyRightProtectionHintWithDelay : ShowCopyRightProtectionHint))
            {
                await CloudCoursewareOpenProvider.ActiveOrNewEditor(FileOpenContext.OpenLocalFileArguments);
            }
            FileOpenContext.ClearOpenLocalFileArgument();
        }
        else
        {
            await CloudApi.NotifyIconProvider.BizWindowProvider.ShowEditingCloudWindowAsync(false);
        }
    }

    private void InstanceOnPcWithLogout()
    {
        // PC 无登录 需要展示登录窗体的特殊处理
        CloudApi.NotifyIconProvider.ShowPcLoginWindowWithCloseAction(async () =>
        {
            if (InternalApi.Account.IsAuth)
            {
                await InstanceOnPcWithLogin(true);
            }
        });
    }

    /// <summary>
    /// Only awaits the quick-start gate and has no other effect.
    /// </summary>
    internal async void OnStartup()
    {
        await _completionSource.Task.ConfigureAwait(false);
    }

    internal async Task HandleOtherInstanceStartedUp(OtherInstanceStartedUpEventArgs e)
    {
        Log.Info($"[{nameof(HandleOtherInstanceStartedUp)}] {string.Join(" ", e.CommandLineArgs ?? [])}");
        // Null arguments produce options from an empty array. Otherwise the first element is
        // dropped before building.
        var options = OptionBuilder.Build(e.CommandLineArgs is null ? [] : [.. e.CommandLineArgs.Skip(1)]);
        // While exiting or saving user settings, the command is logged and dropped, not kept for
        // later.
        if (CloudFlowHelper.IsCurrentWholeApplicationExiting())
        {
            Log.Info($"[{nameof(HandleOtherInstanceStartedUp)}] 当前 Cloud 进程正在退出，不处理任何新的指令。");
        }
        else if (UserSettingState.IsSettingUserCache)
        {
            Log.Info($"[{nameof(HandleOtherInstanceStartedUp)}] 正在保存用户设置修改，不处理任何新的指令。");
        }
        else
        {
            // Later commands wait until the first launch has finished its mode handling.
            await _launchCompletionSource.Task;

            if (options.SafeExit)
            {
                // Safe exit shuts everything down and skips file and mode handling.
                await CloudApi.NotifyIconProvider.ShutdownAll().ConfigureAwait(false);
                return;
            }
            FileOpenContext.AnalyzeOptions(options);
            await StartupMode.StartupModeHandlerFactory.HandleAsync(options).ConfigureAwait(true);
            // The same mode rewrites as the first launch: legacy device forces Display, Display
            // with Desktop becomes Desktop, and Display with PushAndPullBlackboard becomes
            // CloudOnly.
            var mode = options.GetStartMode();
            if (ProjectionApi.IsLegacyProjectionDevice())
            {
                mode = "Display";
            }

            if (mode == "Display" && options.GetSubMode() == "Desktop")
            {
                mode = "Desktop";
            }

            if (mode == "Display" && options.GetSubMode() == "PushAndPullBlackboard")
            {
                mode = "CloudOnly";
            }
            // Earlier awaits may have left the UI thread, so this moves back onto the dispatcher
            // before window work.
            await ThreadSwitcher.ResumeForegroundAsync(Application.Current!.Dispatcher);

            switch (mode)
            {
                case "Display":
                    CloudClientHelper.NotifyDisplayWindowOnIwb();
                    // Unlike the first launch, the sub mode is passed through.
                    await InstanceOnIwb(options.GetSubMode());
                    break;
                case "Desktop":
                    CloudClientHelper.NotifyDisplayWindowOnIwb();
                    await InstanceDesktopOnIwb(options);
                    break;
                case "Edit":
                    if (!InternalApi.Account.IsAuth)
                    {
                        // Preview here uses InstanceOnIwb, which hides IWB windows, and the login
                        // fallback that delays the hint.
                        CheckPreviewCourseware(InstanceOnIwb, InstanceOnPcWithLogout);
                    }
                    else
                    {
                        await InstanceOnPcWithLogin(false);
                    }

                    break;
                case "CloudOnly":
                    var subMode = options.GetSubMode();
                    // Multi-screen sub mode handling runs only for later instances, before the
                    // shared CloudOnly handler.
                    MultiScreensCloudStartup.HandleSubMode(subMode);
                    await EasiNote5CCloudModeHandler.HandleSubmode(subMode, options.DisplayWindowInitMonitorInfo);
                    break;
            }
        }
    }

    /// <summary>
    /// Shared by the first launch and later instances. A later command without a usable file path
    /// leaves any earlier pending argument in place.
    /// </summary>
    private FileOpenOptionsContext FileOpenContext { get; } = new FileOpenOptionsContext();

    /// <summary>
    /// Blocks only EasiNote files while course import is disabled. PPTX and PPT files always pass.
    /// cantAction runs only when blocked.
    /// </summary>
    private bool CanOpenFile(Action? cantAction = null)
    {
        // 根据版权保护允许打开 enbx
        if (FileUtil.IsEasiNoteFile(FileOpenContext.OpenLocalFileArguments?.FilePath) && !Business.FeatureEntry.FeatureEntryFactory.ImportCourseware.IsEnable)
        {
            cantAction?.Invoke();
            return false;
        }

        return true;
    }

    private void ShowCopyRightProtectionHint()
    {
        GurnetMessageViewModel warningMessageViewModel = new()
        {
            Title = Lang.Get("Lang.NotSupportDueToCopyRightProtection"),
            Layout = PromptBoxLayout.OneButton
        };
        EasiNotificationExtensions.ShowMessageModalWindowAsync(EN.Notification, warningMessageViewModel);

    }

    /// <summary>
    /// 延迟等主窗体显示之后进行提示
    /// </summary>
    private async void ShowCopyRightProtectionHintWithDelay()
    {
        //等到 PCHub 显示之后再进行提示
        while (CloudApi.NotifyIconProvider.PcHubWindow == null ||
               !CloudApi.NotifyIconProvider.PcHubWindow.IsVisible)
        {
            await Task.Delay(500);
        }

        ShowCopyRightProtectionHint();
    }

    private void NotifyClientShowCopyRightProtectionHint()
    {
        // 发送提示消息给客户端
        CloudClientHelper.NotifyDisplayWindowShowCopyRightProtectionHint();
    }
}

/// <summary>
/// Holds the single file a launch should open, set from parsed options and cleared after each
/// attempt.
/// </summary>
internal class FileOpenOptionsContext
{
    public LocalCoursewareOpenArgument? OpenLocalFileArguments { get; private set; }

    /// <summary>
    /// File existence is checked on every read. A stored path whose file is missing or was deleted
    /// makes this false.
    /// </summary>
    public bool NeedOpenFile => OpenLocalFileArguments is not null && !string.IsNullOrWhiteSpace(OpenLocalFileArguments.FilePath) && File.Exists(OpenLocalFileArguments.FilePath);

    public void AnalyzeOptions(Options options)
    {
        AddFileToOpen(options);
    }

    public void ClearOpenLocalFileArgument()
    {
        OpenLocalFileArguments = null;
    }

    private void AddFileToOpen(Options options)
    {
        // A blank path returns early and keeps any argument already stored.
        if (string.IsNullOrWhiteSpace(options.FilePath)) { return; }
        Log.Info($"[CommandParameterOptions][{nameof(AddFileToOpen)}] {options.FilePath}");

        // Other file types are ignored, again keeping the previous argument.
        if (IsEasiNoteOrPptxFile(options.FilePath))
        {
            OpenLocalFileArguments = new()
            {
                FilePath = options.FilePath,
                IsTakeSlide = options.ExtensionCommand == "TakeSlideOfEnbx",
                SlideTakeOutPath = options.ExtensionCommandParams
            };
        }
    }
    private static bool IsEasiNoteOrPptxFile(string? fileName)
    {
        // Also accepts files that FileUtil.IsPptFile recognises, not only EasiNote and PPTX.
        return FileUtil.IsEasiNoteFile(fileName) || FileUtil.IsPptxFile(fileName) || FileUtil.IsPptFile(fileName);
    }
}
