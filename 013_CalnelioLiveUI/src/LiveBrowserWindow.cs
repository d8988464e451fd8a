/*
 * Hosts the live room page in a WPF WebBrowser and links both directions. Page script calls Invoke
 * on ScriptBridge, which passes the method name and JSON to BrowserCallback and replies by calling
 * the named js callback through InvokeJs. Interaction (picture-in-picture) windows are handled by
 * InteractionProvider, and many public members simply forward to it. The provider's own js
 * requests also go through InvokeJs, which queues every script call on this window's dispatcher.
 * The provider is initialized on Loaded and disposed on Closed, and IsClosed stops later show
 * requests.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Account.Datum;
using Sytazo.EasiNote.UI.WebContent;
using Sytazo.EasiNote.Web;
using Sytazo.IO;
using Sytazo.Windows.Controls;
using Calnelio.Live.Api;
using Rect = System.Windows.Rect;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 直播间窗口：承载直播网页，把网页的调用交给 <see cref="LiveBrowserCallback"/>，
    /// 管理互动（画中画）窗口，打开反馈窗口
    /// </summary>
    public class LiveBrowserWindow : SafeWindow, ILiveWindow
    {
        private readonly WebBrowser _browser = new WebBrowser();
        private readonly InteractionProvider _interactionProvider;
        /// <summary>
        /// Used only when creating the current user's own interaction window; other users' windows
        /// take their type from the view model.
        /// </summary>
        private readonly InteractionUserType _currentUserType;

        /// <summary>
        /// 打开直播间窗口并导航到 <paramref name="url"/>
        /// </summary>
        /// <param name="callback">网页调用的客户端方法</param>
        /// <param name="url">直播间页面</param>
        /// <param name="classId">课堂 Id</param>
        /// <param name="currentUserType">当前用户在直播间的类型</param>
        public LiveBrowserWindow(BrowserCallback callback, string url, string classId, InteractionUserType currentUserType)
        {
            _currentUserType = currentUserType;
            Width = 1280;
            Height = 760;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            Content = _browser;
            // Set before Navigate so the first page load can already reach the bridge; WPF's
            // WebBrowser needs this object to be a public COM-visible class, hence ScriptBridge's
            // attribute.
            _browser.ObjectForScripting = new ScriptBridge(this, callback);
            _interactionProvider = new InteractionProvider(this, classId);
            // Provider-initiated page calls reuse InvokeJs, so they are marshalled to the UI
            // thread and failures are logged rather than thrown.
            _interactionProvider.BrowserJsMethodCallback += (_, e) => InvokeJs(e.MethodName, e.MethodArgs);
            // 互动窗口要从直播间管理取得当前直播间的服务，直播间创建完成、窗口显示后才初始化
            Loaded += (_, _) => _interactionProvider.Initialize();
            Closed += (_, _) =>
            {
                // Set before disposing the provider so SafelyShow refuses to reopen the window;
                // WPF throws if Show is called on a closed window.
                IsClosed = true;
                _interactionProvider.Dispose();
            };
            _browser.Navigate(url);
        }

        public Window Self => this;

        public bool IsClosed { get; private set; }

        /// <summary>
        /// Key under which the current user's interaction window is stored; it is read on every
        /// call rather than cached.
        /// </summary>
        private string CurrentUserId => ((IAccountCurrentInfo)EN.Account).CurrentUserResourceId;

        public void Minimize()
        {
            WindowState = WindowState.Minimized;
        }

        public void SafelyShow()
        {
            if (IsClosed)
            {
                return;
            }

            Show();
            // Show does not restore a minimized window, so the state is reset before Activate
            // brings it to the front.
            if (WindowState == WindowState.Minimized)
            {
                WindowState = WindowState.Normal;
            }

            Activate();
        }

        public void SafelyClose()
        {
            Close();
        }

        public void OpenFeedbackWindow()
        {
            // Owner keeps the feedback window above this one and closes it together with this
            // window.
            new LiveFeedbackWindow { Owner = this }.Show();
        }

        public void InvokeJsMethod(string methodName)
        {
            InvokeJs(methodName, null);
        }

        public void InvokeJsMethod(string methodName, string args)
        {
            InvokeJs(methodName, args);
        }

        public bool TryGetCurrentUserInteractionWindow(out IInteractionWindow? interactionWindow)
        {
            return _interactionProvider.TryGetInteractiveWindow(CurrentUserId, out interactionWindow);
        }

        /// <summary>
        /// 当前用户的互动窗口；创建窗口句柄，引擎才能向它渲染
        /// </summary>
        public IInteractionWindow GetOrCreateCurrentUserInteractionWindow()
        {
            var window = _interactionProvider.GetInteractiveWindow(CurrentUserId, _currentUserType);
            // EnsureHandle creates the native handle without showing the window; if the handle
            // already exists it is simply returned.
            new WindowInteropHelper(window.Self).EnsureHandle();
            return window;
        }

        public void ShowOrUpdateInteractiveWindow(InteractionWindowViewModel viewModel)
        {
            // The type is matched ignoring case; a missing or unrecognised value falls back to
            // Student instead of failing.
            var userType = Enum.TryParse(viewModel.Type, true, out InteractionUserType type) ? type : InteractionUserType.Student;
            var window = _interactionProvider.GetInteractiveWindow(viewModel.Uid, userType);
            window.UpdateView(viewModel);
            _interactionProvider.ShowInteractiveWindow(window);
        }

        public void CloseInteractiveWindow(string uid)
        {
            // An unknown uid is ignored.
            if (_interactionProvider.TryGetInteractiveWindow(uid, out var window))
            {
                _interactionProvider.CloseInteractiveWindow(window);
            }
        }

        public void CloseAllInteractiveWindow()
        {
            _interactionProvider.CloseAllInteractiveWindow();
        }

        public void ChangePreviewEnableState(bool isEnabled)
        {
            _interactionProvider.IsPreviewEnabled = isEnabled;
        }

        public void SetInteractiveWindowVisibility(bool isVisible)
        {
            _interactionProvider.IsPreviewEnabled = isVisible;
        }

        public void UpdateCameraBarLocation(double x, double y, double width, double height)
        {
            // The Rect constructor throws ArgumentException for a negative width or height, so
            // such sizes fail here before reaching the provider.
            _interactionProvider.AnchorWindowRect = new Rect(x, y, width, height);
        }

        public void UpdateTransformationService(RemovableCameraConfig removableCameraConfig)
        {
            _interactionProvider.TransformationService.MaxTransformationWindowCount = removableCameraConfig.MaxCount;
            _interactionProvider.TransformationService.RemovableStreamList = removableCameraConfig.StreamList;
        }

        public void ChangeCameraTransformEnableState(bool isEnabled)
        {
            _interactionProvider.TransformationService.IsTransformationEnabled = isEnabled;
        }

        public void UpdateInteractionWindowTransformArea(double x, double y, double width, double height)
        {
            _interactionProvider.TransformationService.TransformationArea = new Rect(x, y, width, height);
        }

        public LiveTaskResult UpdateInteractionWindowTransformInfo(IList<TransformInfo> transformInfos)
        {
            return _interactionProvider.UpdateInteractionWindowTransformInfo(transformInfos);
        }

        public void NotifyWebCameraLayoutChanged()
        {
            _interactionProvider.NotifyWebCameraLayoutChanged();
        }

        public Task<LiveTaskResult> ResetInteractionWindowAsync(InteractionWindowResetInfo info)
        {
            return _interactionProvider.ResetCameraTransformation(info);
        }

        /// <summary>
        /// 在 UI 线程上调用网页的 js 方法；页面尚未加载好时记录日志
        /// </summary>
        private void InvokeJs(string methodName, string? args)
        {
            // Queued with InvokeAsync rather than run inline, so callers on any thread return at
            // once and the script runs later on this window's UI thread; errors reach only the
            // log.
            Dispatcher.InvokeAsync(() =>
            {
                try
                {
                    // A null args calls the js method with no arguments; otherwise the page
                    // receives exactly one string argument.
                    _browser.InvokeScript(methodName, args is null ? Array.Empty<object>() : new object[] { args });
                }
                catch (Exception e)
                {
                    Log.Error($"[直播间] 调用网页方法 {methodName} 失败", e);
                }
            });
        }

        /// <summary>
        /// 网页通过 window.external.Invoke(方法名, 请求, 回调名) 调用客户端方法，结果以回调名的 js 方法返回
        /// </summary>
        [ComVisible(true)]
        public class ScriptBridge
        {
            private readonly LiveBrowserWindow _window;
            private readonly BrowserCallback _callback;

            internal ScriptBridge(LiveBrowserWindow window, BrowserCallback callback)
            {
                _window = window;
                _callback = callback;
            }

            /// <summary>
            /// async void because the page calls it through COM and cannot await it; every
            /// exception must be caught here, and when one occurs the page's callback is not
            /// called.
            /// </summary>
            public async void Invoke(string methodName, string jsonRequest, string callbackName)
            {
                try
                {
                    var response = await _callback.InvokeAsync(methodName, jsonRequest);
                    // A null response is sent as an empty string, so the callback always receives
                    // one argument.
                    _window.InvokeJs(callbackName, response ?? string.Empty);
                }
                catch (Exception e)
                {
                    Log.Error($"[直播间] 网页调用 {methodName} 失败", e);
                }
            }
        }
    }
}
