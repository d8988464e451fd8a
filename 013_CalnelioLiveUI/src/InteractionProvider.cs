/*
 * Manages the interaction windows that belong to one live window. It gets per-provider windows
 * from InteractionWindowFactory, then shows, hides, closes and lays them out over the primary and
 * secondary screens. Initialize must run to subscribe to stitch-stream, display-setting, move and
 * state events, and Dispose undoes those subscriptions and drops this provider's factory cache.
 * Every change ends in UpdateWindowLayout, which sorts the windows and takes their target bounds
 * from TransformationService. Server or stitch events refresh the StitchInfos in that service, and
 * the web page is then told through BrowserJsMethodCallback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.Composition;
using Sytazo.EasiNote.Web;
using Sytazo.Linq;
using EasiNote.DoubleScreen;
using Calnelio.Live.Api;
using Microsoft.Win32;
using Formatting = Newtonsoft.Json.Formatting;
using JsonConvert = Newtonsoft.Json.JsonConvert;
using SystemInformation = System.Windows.Forms.SystemInformation;
using Container = Sytazo.Composition.Container;
using Rect = System.Windows.Rect;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 互动窗口管理机
    /// </summary>
    public class InteractionProvider : IDisposable
    {
        private readonly string _classId;

        /// <summary>
        /// 上层获取连麦窗口的服务
        /// </summary>
        private readonly ILiveWindow _liveWindow;
        
        /// <summary>
        /// 定义画中画预览是否启用
        /// </summary>
        private bool _isPreviewEnabled;

        /// <summary>
        /// 页面元素相对窗口的位置, 用于倒转钩子
        /// </summary>
        private Rect _anchorWindowRect = new Rect(0, 32, 192, 108);
        
        /// <summary>
        /// 副屏互动窗口布局行动秒表
        /// 解决当副屏只有1个互动窗口时, 副屏集联老师视窗口时, 会因为切屏慢导致小窗口先大窗口集联视窗口一步, 从而导致小窗口面积被挤压
        /// </summary>
        private readonly Stopwatch _viceScreenWindowLayoutStopwatch = Stopwatch.StartNew();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="liveWindow"></param>
        /// <param name="classId"></param>
        public InteractionProvider(ILiveWindow liveWindow, string classId)
        {
            _classId = classId;
            _liveWindow = liveWindow;
            // Transformation control is switched on from the start. Only the AnchorWindowRect
            // setter later pushes correction bounds into this service.
            TransformationService = new TransformationService(classId)
            {
                IsTransformationControlEnabled = true
            };
        }

        /// <summary>
        /// 获取或设置画中画预览是否启用
        /// </summary>
        public bool IsPreviewEnabled
        {
            get => _isPreviewEnabled;
            set
            {
                // The flag is stored before the refresh because
                // UpdateAllInteractiveWindowsVisibility reads IsPreviewEnabled to choose between
                // showing and minimizing each window.
                _isPreviewEnabled = value;
                UpdateAllInteractiveWindowsVisibility();
            }
        }

        /// <summary>
        /// 画中画 Js 方法调用回调
        /// </summary>
        public event EventHandler<BrowserJsMethodCallbackEventArgs> BrowserJsMethodCallback;

        /// <summary>
        /// 初始化
        /// </summary>
        public void Initialize()
        {
            // Each handler is removed before it is added, so calling Initialize more than once
            // still leaves one subscription per event.
            ICalnelioLiveServer service = Container.Current.Get<ILiveRoomManager>().Current.LiveService.CalnelioLiveServer;
            service.StitchStreamChanged -= OnStitchStreamChanged;
            service.StitchStreamChanged += OnStitchStreamChanged;

            SystemEvents.DisplaySettingsChanged -= SystemEventsOnDisplaySettingsChanged;
            SystemEvents.DisplaySettingsChanged += SystemEventsOnDisplaySettingsChanged;

            _liveWindow.Self.LocationChanged -= LiveWindowOnLocationChanged;
            _liveWindow.Self.LocationChanged += LiveWindowOnLocationChanged;

            _liveWindow.Self.StateChanged -= LiveWindowOnStateChanged;
            _liveWindow.Self.StateChanged += LiveWindowOnStateChanged;
        }

        public void Dispose()
        {
            // Windows are closed while the factory still holds this provider's entry. Once
            // RemoveInteractiveProvider runs, a later lookup would find an empty map and close
            // nothing.
            CloseAllInteractiveWindow();
            Container.Current.Get<ILiveRoomManager>().Current.LiveService.CalnelioLiveServer.StitchStreamChanged -= OnStitchStreamChanged;
            SystemEvents.DisplaySettingsChanged -= SystemEventsOnDisplaySettingsChanged;
            _liveWindow.Self.LocationChanged -= LiveWindowOnLocationChanged;
            _liveWindow.Self.StateChanged -= LiveWindowOnStateChanged;
            InteractionWindowFactory.RemoveInteractiveProvider(this);
            _viceScreenWindowLayoutStopwatch.Stop();
        }

        /// <summary>
        /// 根据 uid 获取互动窗口对象
        /// </summary>
        /// <param name="id"></param>
        /// <param name="interactionWindow"></param>
        /// <returns></returns>
        public bool TryGetInteractiveWindow(string id, out IInteractionWindow interactionWindow)
        {
            // Returns true only for a cached window that is still open. It never creates a window.
            return InteractionWindowFactory.TryGetInteractiveWindow(this, id, out interactionWindow);
        }

        /// <summary>
        /// 根据Id获取互动窗口对象
        /// </summary>
        /// <param name="id"></param>
        /// <param name="userType">用户类型 = 0 主讲人, 1 助教 ,2 学生</param>
        /// <returns></returns>
        public IInteractionWindow GetInteractiveWindow(string id, InteractionUserType userType)
        {
            // The factory returns the cached open window or creates a new one. The handler is
            // detached and then reattached, so repeated calls for the same window forward each JS
            // callback only once.
            IInteractionWindow window = InteractionWindowFactory.GetInteractiveWindow(this, id, userType);
            window.BrowserJsMethodCallback -= WindowOnBrowserJsMethodCallback;
            window.BrowserJsMethodCallback += WindowOnBrowserJsMethodCallback;
            return window;
        }

        /// <summary>
        /// 显示互动窗口
        /// </summary>
        /// <param name="interactiveWindow">窗口URL</param>
        public void ShowInteractiveWindow(IInteractionWindow interactiveWindow)
        {
            // This uses the same preview test as UpdateAllInteractiveWindowsVisibility. Layout
            // runs even when the window stays hidden, so order numbers are recomputed either way.
            if (_liveWindow.Self.WindowState != WindowState.Minimized && IsPreviewEnabled)
            {
                // 连麦窗口默认不置顶，因为有其他窗口不希望置顶
                interactiveWindow.ShowWindow(_liveWindow);
            }

            UpdateWindowLayout();
        }
        
        /// <summary>
        /// 关闭互动窗口
        /// </summary>
        /// <param name="interactiveWindow">指定需要关闭的互动窗口</param>
        public void CloseInteractiveWindow(IInteractionWindow interactiveWindow)
        {
            // The current user's own window is ignored rather than closed.
            // CloseAllInteractiveWindow asks the factory for ignored windows too, so such windows
            // are still closed at teardown.
            if (interactiveWindow.IsCurrentUser)
            {
                interactiveWindow.IgnoreWindow();
            }
            else
            {
                interactiveWindow.CloseWindow();
            }
            UpdateWindowLayout();
        }

        /// <summary>
        /// 关闭所有互动窗口
        /// </summary>
        public void CloseAllInteractiveWindow()
        {
            // 通过互动窗口管理器的缓存工厂创建临时副本列表
            // 需要包含被忽略的窗口，也就是 true，因为我们需要把 IgnoreWindow 的互动窗口全部都进行反初始化
            IList<IInteractionWindow> windows = InteractionWindowFactory.GetAllInteractiveWindows(this, true);
            
            // 先反初始化互动窗口
            windows.ForEach(window =>
            {
                if (window.IsClosed)
                {
                    return;
                }

                window.CloseWindow();
            });
            
            // 清空临时副本列表
            windows.Clear();

            // 更新连麦窗口布局
            UpdateWindowLayout();
        }

        /// <summary>
        /// 更新所有画中画对象可见性
        /// </summary>
        private void UpdateAllInteractiveWindowsVisibility()
        {
            // The default factory listing leaves out ignored windows, so this pass neither shows
            // nor hides them.
            bool canPreview = _liveWindow.Self.WindowState != WindowState.Minimized && IsPreviewEnabled;
            IList<IInteractionWindow> windows = InteractionWindowFactory.GetAllInteractiveWindows(this);
            foreach (IInteractionWindow window in windows.Where(window => !window.IsClosed))
            {
                if (canPreview)
                {
                    window.ShowWindow(_liveWindow);
                    window.WindowState = WindowState.Normal;
                }
                else
                {
                    // When hiding, the window is minimized before it is hidden. When showing, it
                    // is shown before it is restored to Normal.
                    window.WindowState = WindowState.Minimized;
                    window.HideWindow();
                }
            }

            // Layout runs after the visibility change because the primary layout skips windows
            // that are not visible. Windows that were just shown receive their bounds only now.
            UpdateWindowLayout();
        }

        /// <summary>
        /// 互动窗口Js调用回调
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void WindowOnBrowserJsMethodCallback(object sender, BrowserJsMethodCallbackEventArgs e)
        {
            // Each window's callback is forwarded with the window itself as sender. Events raised
            // by the provider use the provider as sender, so listeners can tell the two apart.
            BrowserJsMethodCallback?.Invoke(sender, e);
        }

        /// <summary>
        /// 双屏变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SystemEventsOnDisplaySettingsChanged(object sender, EventArgs e)
        {
            // Only open, non-ignored windows are checked. If none of them is on the secondary
            // display, the change is dropped entirely, including the DualScreen notification and
            // the reset.
            IList<IInteractionWindow> windows = InteractionWindowFactory.GetAllInteractiveWindows(this, false);

            // 如果说当前没有副屏连麦窗口则直接 Return
            if (windows.ToList().All(x => !x.IsViceDisplay))
            {
                return;
            }

            // 双屏直播状态发送变更通知
            BrowserJsMethodCallback?.Invoke(this,
                new BrowserJsMethodCallbackEventArgs("NotifyLiveFunctionEnabledStateChanged",
                    JsonConvert.SerializeObject(new LiveFunctionEnabledState
                    {
                        FunctionName = "DualScreen",
                        IsEnabled = SystemInformation.MonitorCount >= 2
                    })));

            // 因为副屏是否可用发生变化需要重置集联布局
            ResetCameraTransformation(new InteractionWindowResetInfo()
            {
                ResetAll = true,
            });
        }

        /// <summary>
        /// 教师窗口修改了位置事件
        /// 在这个事件里面会修改集联布局调整连麦窗口位置信息
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LiveWindowOnLocationChanged(object? sender, EventArgs e)
        {
            UpdateWindowLayout();
        }

        /// <summary>
        /// 教师窗口状态发生变化事件
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LiveWindowOnStateChanged(object? sender, EventArgs e)
        {
            // Minimizing or restoring the live window changes the preview test, so every window is
            // shown or hidden to match.
            UpdateAllInteractiveWindowsVisibility();
        }

        /// <summary>
        /// 页面元素相对窗口的位置, 用于倒转钩子
        /// </summary>
        public Rect AnchorWindowRect
        {
            get => _anchorWindowRect;
            set
            {
                _anchorWindowRect = value;
                // The rect's top and left become correction offsets, and its size becomes the
                // correction minimum. The field's initial value is never pushed to the service, so
                // only assignments through this setter update these values.
                TransformationService.CorrectTop = value.Top;
                TransformationService.CorrectLeft = value.Left;
                TransformationService.CorrectMinWidth = value.Width;
                TransformationService.CorrectMinHeight = value.Height;
                
                UpdateWindowLayout();
            }
        }

        /// <summary>
        /// 集联数据处理服务
        /// </summary>
        public TransformationService TransformationService { get; }

        /// <summary>
        /// 布局所有互动窗口
        /// </summary>
        private void UpdateWindowLayout()
        {
            // 通过互动窗口管理器的缓存工厂创建临时副本列表
            List<IInteractionWindow> windows = InteractionWindowFactory.GetAllInteractiveWindows(this).ToList();
            // 将所有互动窗口通过互动顺序规则排列，分别为（主讲-Vod-AnchorLive，助教-Vod-AnchorLive）-（学生窗口队列）
            windows.Sort(InteractiveWindowComparison);
            
            // 判断是否存在副屏窗口，如果存在则会将窗口分为两批次进行副屏布局
            // 如果副屏是关闭的（获取不到副屏相关信息）那么会导入到主屏布局方法
            // 如果副屏是启用的（能正确获取到副屏相关信息）那么会导入到副屏布局方法
            if (windows.Any(x => x.IsViceDisplay) && TryGetViceScreenInfo(out Rect viceScreenRect))
            {
                // 布局主屏窗口
                UpdatePrimaryScreenWindowLayout(windows.Where(x => !x.IsViceDisplay).ToList());
                // 布局副屏窗口 
                UpdateViceScreenWindowLayout(windows.Where(x => x.IsViceDisplay).ToList(), viceScreenRect);
                // If secondary windows exist but fewer than two monitors are reported, control
                // falls through. Every window, including those flagged IsViceDisplay, is then laid
                // out on the primary screen.
                return;
            }

            // 如果说没有副屏窗口则全部在主屏上进行布局
            UpdatePrimaryScreenWindowLayout(windows);
        }

        /// <summary>
        /// 更新主屏窗口布局
        /// </summary>
        /// <param name="windows">主屏窗口列表</param>
        private void UpdatePrimaryScreenWindowLayout(List<IInteractionWindow> windows)
        {
            // 如果说主屏没有窗口则 Return 不做任何操作
            if (!windows.Any())
            {
                return;
            }

            // 如果说第一个窗口是主讲那么占2个位置，如果说第一个窗口是助教那么第二个窗口会空出来一个位置
            int startIndex = 1;
            // startIndex offsets every slot. With an anchor first, the slots start at 0. Otherwise
            // they start at 1 and slot 0 is left empty. Example: assistant plus two students get
            // 1, 2, 3, and anchor plus assistant get 0, 1.
            if (windows.First().UserType == InteractionUserType.Anchor)
            {
                startIndex = 0;
            }
            
            // 遍历排序后的所有窗口，进行位置和大小的计算
            for (int i = 0; i < windows.Count; i++)
            {
                // 重置窗口的顺序号
                IInteractionWindow window = windows[i];
                // Order numbers are rewritten for every window, even those skipped below, so they
                // stay contiguous. The comparison and the factory's next audience number both
                // build on these values.
                window.OrderNumber = startIndex + i;

                // 如果说窗口尚未加载（Window.Load 事件尚未触发）或者窗口不可见（Window.IsVisible）则 Continue 跳过此次循环
                if (window.Owner is not { IsLoaded: true } || !window.IsVisible)
                {
                    // The property pattern also matches a null Owner, so a window without an owner
                    // is skipped as well.
                    continue;
                }

                // 如果说窗口正在移动或者不处于普通状态则不修改图层位置
                if (window is InteractionTransformWindow transformWindow &&
                    (transformWindow.IsMoving || transformWindow.InteractionWindowState != InteractionWindowState.Normal))
                {
                    continue;
                }

                // 获取集联情况下的窗口位置大小信息
                Rect windowInfo = TransformationService.GetOriginalWindowPosition(window.Self, startIndex + i);
                // Each bound is replaced only when it differs from the target by more than one
                // unit, which keeps rounding noise from causing repeated resizes. Example: Top
                // 100.4 against target 100 stays 100.4, but 102 becomes 100.
                window.Top = Math.Abs(window.Top - windowInfo.Top) > 1 ? windowInfo.Top : window.Top;
                window.Left = Math.Abs(window.Left - windowInfo.Left) > 1 ? windowInfo.Left : window.Left;
                window.Height = Math.Abs(window.Height - windowInfo.Height) > 1 ? windowInfo.Height : window.Height;
                window.Width = Math.Abs(window.Width - windowInfo.Width) > 1 ? windowInfo.Width : window.Width;
            }
        }

        /// <summary>
        /// 更新副屏窗口布局
        /// </summary>
        /// <param name="windows">副屏窗口列表</param>
        /// <param name="viceScreenRect">副屏的工作区大小信息</param>
        private void UpdateViceScreenWindowLayout(List<IInteractionWindow> windows, Rect viceScreenRect)
        {
            if (windows.Count == 0)
            {
                return;
            }

            /*
             * 针对只有一个小窗口需要布局到副屏的情况做一次特殊处理，避免集联教师视窗口面积被挤压的情况
             * 出现的原因是：
             * 1. 副屏只有小窗只有1个
             * 2. 然后集联教师视窗口时，主屏布局的时候，会随机把小窗口的位置计算从副屏偏移到副屏（只有单独的情况）
             * 3. 然后发现副屏中的小窗口现在只有1个
             * 4. 而集联视窗口时，副屏只有1个小窗口时，副屏会布局一个巨大的小窗口；
             * 5. 最终导致教师视窗口被这个巨大的小窗口挤压；
             * 综上两种情况共同导致了这个问题，在此做第5点的场合下的特殊处理
             */
            if (windows.Count == 1 && _viceScreenWindowLayoutStopwatch.ElapsedMilliseconds > 1000)
            {
                // The stopwatch runs from construction. A single secondary window fills the whole
                // work area only once more than a second has passed since the last restart.
                // Stopping the stopwatch freezes Elapsed above 1000, so later single-window passes
                // fill at once. A multi-window pass then restarts it and re-arms the delay, and
                // within that second a lone window falls through to the grid and takes the
                // top-left quarter.
                _viceScreenWindowLayoutStopwatch.Stop();
                windows[0].Top = viceScreenRect.Top;
                windows[0].Left = viceScreenRect.Left;
                windows[0].Width = viceScreenRect.Width;
                windows[0].Height = viceScreenRect.Height;
                return;
            }

            if (!_viceScreenWindowLayoutStopwatch.IsRunning)
            {
                // A restart happens only after the full-area branch has stopped the stopwatch.
                // While it is running, counting continues from the previous restart.
                _viceScreenWindowLayoutStopwatch.Restart();
            }
            
            // 根据副屏规则进行窗口排序，可以保证每次副屏的连麦窗口顺序不会因为操作而改变
            windows.Sort((x, y) => x.ViceDisplayOrder.CompareTo(y.ViceDisplayOrder));

            // Two columns: i=0 is top-left, 1 top-right, 2 bottom-left, 3 bottom-right. Example on
            // a 1920x1080 work area at (1920,0): each window is 960x540, i=1 gets Left 2880 and
            // Top 0, and i=2 gets Left 1920 and Top 540.
            for (int i = 0; i < windows.Count; i++)
            {
                // 计算后的窗口所在的列，每行排列两个，通过取余数计算得到
                int xIndex = i % 2;
                // 计算后的窗口所在的行，最多可以存在4个副屏连麦窗口所以会排布两行，通过除法计算得到
                int yIndex = i / 2;
                
                // 把副屏窗口平均分成四份
                windows[i].Width = viceScreenRect.Width / 2;
                windows[i].Height = viceScreenRect.Height / 2;

                // 给每个窗口设置对应上述算法得到的XY坐标
                windows[i].Top = viceScreenRect.Top + windows[i].Height * yIndex;
                // Top and Left are computed from the Height and Width just assigned, so the size
                // must be set before the position.
                windows[i].Left = viceScreenRect.Left + windows[i].Width * xIndex;
            }
        }

        /// <summary>
        /// 获取副屏信息
        /// </summary>
        /// <returns></returns>
        private bool TryGetViceScreenInfo(out Rect viceScreenRect)
        {
            // The rect is always assigned, even when false is returned. UpdateWindowLayout uses it
            // only when at least two monitors are reported.
            viceScreenRect = _liveWindow.Self.GetOtherUsableScreenRect(false, true);
            return SystemInformation.MonitorCount >= 2;
        }

        /// <summary>
        /// 根据互动顺序规则排列单个窗口
        /// 规则：
        /// 1. 主讲窗口永远排在最前面
        /// 2. 助教窗口排在主讲窗口之后
        /// 3. 同类窗口及其余窗口按照顺序号从小到大排列
        /// </summary>
        /// <param name="x">窗口 1</param>
        /// <param name="y">窗口 2</param>
        /// <returns></returns>
        private static int InteractiveWindowComparison(IInteractionWindow x, IInteractionWindow y)
        {
            // Anchors come before assistants, and assistants before all other types. Within a
            // group, lower OrderNumber comes first. Example: student(5), anchor(0), assistant(1),
            // student(2) sorts to anchor, assistant, student(2), student(5).
            if (x.UserType == InteractionUserType.Anchor)
            {
                if (y.UserType == InteractionUserType.Anchor)
                {
                    return x.OrderNumber.CompareTo(y.OrderNumber);
                }

                return -1;
            }

            if (y.UserType == InteractionUserType.Anchor)
            {
                return 1;
            }

            if (x.UserType == InteractionUserType.TeacherAssistender)
            {
                if (y.UserType == InteractionUserType.TeacherAssistender)
                {
                    return x.OrderNumber.CompareTo(y.OrderNumber);
                }

                return -1;
            }

            if (y.UserType == InteractionUserType.TeacherAssistender)
            {
                return 1;
            }

            return x.OrderNumber.CompareTo(y.OrderNumber);
        }

        /// <summary>
        /// 重置画面矩阵信息
        /// </summary>
        /// <param name="info">更新信息</param>
        public async Task<LiveTaskResult> ResetCameraTransformation(InteractionWindowResetInfo info)
        {
            // 如果有误传了不符合规则的参数则直接不执行操作
            if (!info.ResetAll && info.UidList == null)
            {
                // A null list with ResetAll false is rejected before any window, layout or server
                // call is touched.
                return new LiveTaskResult(LiveTaskResultCode.InvalidTaskArgument, "resetAll 为 false,但是没有传入要重置的Uid列表");
            }

            if (!info.ResetAll && info.UidList != null && info.UidList.Count == 0)
            {
                // An empty list with ResetAll false succeeds immediately, doing no local reset, no
                // layout and no server request.
                return new LiveTaskResult(LiveTaskResultCode.Successful, null);
            }
            
            // 获取所有连麦窗口，然后遍历按照请求更新信息
            InteractionWindowFactory.GetAllInteractiveWindows(this).ForEach(x =>
            {
                // Only InteractionTransformWindow instances can be reset, and other
                // implementations are passed over. Ignored windows are missing from the default
                // listing, so they are never reset here.
                if (x is not InteractionTransformWindow transformWindow)
                {
                    return;
                }

                if (info.ResetAll || info.UidList.Contains(x.InteractiveUid))
                {
                    transformWindow.ResetWindowPosition(true, true);
                }
            });

            // 更新连麦窗口布局
            UpdateWindowLayout();

            // 向服务端提交更新的集联布局信息
            LiveTaskResult<IList<StitchInfo>> result = await Container.Current.Get<ILiveRoomManager>().Current
                .LiveService.CalnelioLiveServer.ResetInteractionWindowAsync(info);

            IList<StitchInfo>? stitchInfos = result.BusinessData;

            // 如果说提交失败或者服务器返回的集联视频流信息为空，则在返回后结束流程
            if (!result.IsSuccessful || stitchInfos == null)
            {
                // Local positions were already reset and laid out before the server call. On
                // failure or null data, StitchInfos keeps its old value and the web page is not
                // notified.
                return result;
            }

            // 更新集联视频流信息
            TransformationService.StitchInfos = stitchInfos;
            // 通知WebApp最新的布局信息
            NotifyWebCameraLayoutChanged();
            return result;
        }

        /// <summary>
        /// 集联流发生变化
        /// </summary>
        /// <param name="sender">事件发送者</param>
        /// <param name="stitchInfos">集联流</param>
        private void OnStitchStreamChanged(object? sender, IList<StitchInfo> stitchInfos)
        {
            // 更新集联视频流信息
            TransformationService.StitchInfos = stitchInfos;
            // 更新连麦窗口布局
            UpdateWindowLayout();
            // 通知WebApp最新的布局信息
            NotifyWebCameraLayoutChanged();
        }

        /// <summary>
        /// 向Web终端通知相机布局变化
        /// </summary>
        public void NotifyWebCameraLayoutChanged()
        {
            // 获取摄像头布局数据
            LiveLayoutChangedInfo layout = TransformationService.GetCameraLayoutData(_liveWindow);
            // The layout is serialized with Newtonsoft JSON and raised as NotifyLiveLayoutChanged
            // with the provider as sender. Nothing happens when no listener is attached.
            BrowserJsMethodCallback?.Invoke(this, new BrowserJsMethodCallbackEventArgs("NotifyLiveLayoutChanged", JsonConvert.SerializeObject(layout)));
        }

        /// <summary>
        /// 更新互动窗口移动移动信息
        /// </summary>
        /// <param name="transformInfos">转换信息</param>
        public LiveTaskResult UpdateInteractionWindowTransformInfo(IList<TransformInfo> transformInfos)
        {
            // 获取所有的互动窗口（学生的连麦也包括在里面）
            IList<IInteractionWindow> windows = InteractionWindowFactory.GetAllInteractiveWindows(this);
            
            // 遍历当前正在显示的窗口列表，如果说不存在服务器拉到的转换信息中，那么恢复窗口位置到原来的位置
            // 常见场景有：学生关闭摄像头，退出连麦等等场景，但是这个窗口服务器可能还保留了转换信息，比如说 Start 了，那么需要恢复回原来的位置
            foreach (KeyValuePair<IInteractionWindow, LiveStreamInfo> removableStream in TransformationService.RemovableStreamsInUse)
            {
                // A window whose uid is absent from every incoming entry is reset with both flags
                // false. This runs before validation, so it happens even when the request is
                // rejected below, and an empty list resets every such window.
                if (transformInfos.All(x => x.Uid != removableStream.Key.InteractiveUid))
                {
                    if (removableStream.Key is InteractionTransformWindow transformWindow)
                    {
                        transformWindow.ResetWindowPosition(false, false);
                    }
                }
            }
            
            // 遍历所有请求传入的转换信息
            foreach (TransformInfo transformInfo in transformInfos)
            {
                // 如果说传入的大小信息为空则提示不允许操作并返回
                if (transformInfo.ScaleSize == null)
                {
                    // Validation stops at the first bad entry. Entries earlier in the list have
                    // already been applied to their windows.
                    return new LiveTaskResult(LiveTaskResultCode.InvalidTaskArgument, "未传入 ScaleSize 信息.");
                }

                // 如果说传入的坐标信息为空则提示不允许操作并返回
                if (transformInfo.Location == null)
                {
                    return new LiveTaskResult(LiveTaskResultCode.InvalidTaskArgument, "未传入 Location 信息.");
                }
                
                // 查找指定 uid 的互动窗口
                InteractionTransformWindow? window = windows.FirstOrDefault(x => x.InteractiveUid == transformInfo.Uid) as InteractionTransformWindow;

                // A uid with no open, non-ignored window, or whose window is not an
                // InteractionTransformWindow, is skipped without error.
                if (window != null)
                {
                    // 根据 Web 端传入的缩放信息计算窗口宽度和高度
                    double width = TransformationService.NormalSize.Width * transformInfo.ScaleSize.ScaleX;
                    // Scale factors multiply the normal size. For example, ScaleX 2 on a normal
                    // width of 320 gives 640.
                    double height = TransformationService.NormalSize.Height * transformInfo.ScaleSize.ScaleY;
                    // 计算坐标信息，相关计算逻辑为 实际宽度/高度*坐标点/65535=实际需要渲染的坐标位置
                    double left = TransformationService.TransformationArea.Width * transformInfo.Location.X / 65535.0;
                    // Location is on a 0 to 65535 scale mapped onto TransformationArea. For
                    // example, Y 32767 on a 1080-high area gives about 540.
                    double top = TransformationService.TransformationArea.Height * transformInfo.Location.Y / 65535.0;
                    // 设置窗口布局信息
                    window.SetInteractionWindowLayout(left, top, width, height, transformInfo.IsMaximization);
                }
            }

            return new LiveTaskResult(LiveTaskResultCode.Successful, null);
        }
    }
}
