/*
 * Base class for the per-user interaction windows: it forwards IInteractionWindow members to the
 * WPF Window and tells the live server when this window's native handle should start, stop or
 * restore rendering. UpdateView and visibility changes start rendering when the floating window is
 * on stage, the uid is set and the camera is not muted. Hiding disables rendering and closing
 * restores it. IsRendering is the shared flag between these paths: it is cleared at once for
 * non-start requests and set only after a start request succeeds.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using Sytazo.Composition;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Account.Datum;
using Sytazo.EasiNote.Web;
using Sytazo.Windows.Controls;
using Sytazo.IO;
using Calnelio.Live.Api;
using Newtonsoft.Json.Linq;
using Point = System.Windows.Point;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 互动窗口基类
    /// </summary>
    public abstract partial class InteractionWindow : SafeWindow,
        IInteractionWindow
    {
        /// <summary>
        /// Backs MicrophonePeak with a default of 0f, so the peak level can be set and bound
        /// through the WPF property system.
        /// </summary>
        public static readonly DependencyProperty MicrophonePeakProperty =
            DependencyProperty.Register("MicrophonePeak", typeof(float), typeof(InteractionWindow),
                new PropertyMetadata(0f));

        /// <summary>
        /// Fixed for the lifetime of this instance and sent as Guid in every render-state request
        /// alongside InteractiveUid.
        /// </summary>
        private readonly string _guid = Guid.NewGuid().ToString();
        /// <summary>
        /// Cached native handle; it stays IntPtr.Zero until GetWindowHandle first reads a non-zero
        /// handle.
        /// </summary>
        private IntPtr _hWnd;
        private int _orderNumber;
        public abstract bool IsViceDisplay { get; protected set; }

        public abstract int ViceDisplayOrder { get; protected set; }
        protected abstract IInteractionFloatingWindow FloatingWindow { get; }
        /// <summary>
        /// The explicit IInteractionWindow members below only forward to this Window's own
        /// properties, events and methods, so callers using the interface see the live WPF values.
        /// </summary>
        Window IInteractionWindow.Owner => Owner;

        double IInteractionWindow.Top
        {
            set => Top = value;
            get => Top;
        }

        double IInteractionWindow.Left
        {
            set => Left = value;
            get => Left;
        }

        double IInteractionWindow.Width
        {
            set => Width = value;
            get => Width;
        }

        double IInteractionWindow.Height
        {
            set => Height = value;
            get => Height;
        }

        double IInteractionWindow.ActualWidth => ActualWidth;
        double IInteractionWindow.ActualHeight => ActualHeight;
        bool IInteractionWindow.IsVisible => IsVisible;

        WindowState IInteractionWindow.WindowState
        {
            set => WindowState = value;
            get => WindowState;
        }

        event EventHandler IInteractionWindow.Closed
        {
            add => Closed += value;
            remove => Closed -= value;
        }

        event SizeChangedEventHandler IInteractionWindow.SizeChanged
        {
            add => SizeChanged += value;
            remove => SizeChanged -= value;
        }

        event EventHandler IInteractionWindow.LocationChanged
        {
            add => LocationChanged += value;
            remove => LocationChanged -= value;
        }

        Point IInteractionWindow.TranslatePoint(Point point, UIElement relativeTo)
        {
            return TranslatePoint(point, relativeTo);
        }

        Point IInteractionWindow.PointToScreen(Point point)
        {
            return PointToScreen(point);
        }

        /// <summary>
        /// The Closed and IsVisibleChanged handlers are attached here, so render-state changes
        /// follow every close and every show or hide of this window.
        /// </summary>
        protected InteractionWindow(string uid, InteractionUserType userType)
        {
            InitializeComponent();
            InteractiveUid = uid;
            UserType = userType;
            Closed += OnClosed;
            IsVisibleChanged += OnIsVisibleChanged;
        }

        public event EventHandler<BrowserJsMethodCallbackEventArgs> BrowserJsMethodCallback;

        protected void RaiseBrowserJsMethodCallbackEvent(string methodName, string methodArgs)
        {
            BrowserJsMethodCallback?.Invoke(this, new BrowserJsMethodCallbackEventArgs(methodName, methodArgs));
        }

        /// <summary>
        /// 当该互动窗口关闭时的行为
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected virtual void OnClosed(object sender, EventArgs e)
        {
            // The request is started without awaiting it, so IsClosed is already true before the
            // server call finishes. IsRendering is cleared synchronously because the state is not
            // a start.
            ChangeInteractiveWindowRenderStateAsync(RenderState.RenderStateEnable);
            IsClosed = true;
        }

        public float MicrophonePeak
        {
            get => (float)GetValue(MicrophonePeakProperty);
            set => SetValue(    MicrophonePeakProperty, value);
        }

        public bool IsRendering { get; protected set; }

        /// <summary>
        /// True when this window's uid equals the current account's resource id. A null uid never
        /// matches a non-null id.
        /// </summary>
        public bool IsCurrentUser => InteractiveUid == ((IAccountCurrentInfo)EN.Account).CurrentUserResourceId;

        public bool IsIgnore { get; private set; }

        public Window Self => this;

        public string InteractiveUid { get; set; }

        public int OrderNumber
        {
            set
            {
                // Setting the same number again does nothing, so OnOrderNumberChanged runs only on
                // a real change.
                if (_orderNumber == value)
                {
                    return;
                }

                _orderNumber = value;
                OnOrderNumberChanged();
            }
            get => _orderNumber;
        }

        protected abstract void OnOrderNumberChanged();
        
        public bool IsClosed { get; private set; }

        public InteractionUserType UserType { get; }

        public void ShowWindow(ILiveWindow owner)
        {
            // The owner is linked only when neither window is closed. Otherwise the window is
            // still shown, but keeps its previous Owner.
            if (!IsClosed && !owner.IsClosed)
            {
                Owner = owner.Self;
            }

            // Clears a flag left by IgnoreWindow or CloseWindow, so the window counts as active
            // again once shown.
            IsIgnore = false;
            Show();
        }

        public void HideWindow()
        {
            Hide();
        }

        public void IgnoreWindow()
        {
            IsIgnore = true;
            // Detaches the window from its owner as well as hiding it, so it no longer follows the
            // owner until ShowWindow links it again.
            Owner = null;
            Hide();
        }

        public void CloseWindow()
        {
            // IsIgnore is set before Close, so the Closed handlers already see the window as
            // ignored.
            IsIgnore = true;
            Close();
        }

        public IntPtr GetWindowHandle()
        {
            // The handle is read again on every call until it is non-zero, so a call made before
            // the window has a native handle is not cached as Zero.
            if (_hWnd == IntPtr.Zero)
            {
                _hWnd = new WindowInteropHelper(this).Handle;
            }

            return _hWnd;
        }

        public Point GetPointToOwner()
        {
            var start = this.PointToScreen(new System.Windows.Point(0, 0));
            // Converts this window's top-left corner from screen coordinates into owner
            // coordinates. Without an owner this returns (0,0).
            return (this.Owner as System.Windows.Media.Visual)?.PointFromScreen(start) ?? new Point();
        }

        public void UpdateView(InteractionWindowViewModel viewModel)
        {
            // The view model is applied first, so the IsOnStage and IsCameraMute checks below use
            // its new values.
            FloatingWindow.UpdateView(viewModel);
            // Rendering is started only when it is not already running. A window that is off
            // stage, has a blank uid or a muted camera is left as it is.
            if (FloatingWindow.IsOnStage && !string.IsNullOrWhiteSpace(InteractiveUid)
                && !IsRendering && !FloatingWindow.IsCameraMute)
            {
                ChangeInteractiveWindowRenderStateAsync(RenderState.RenderStateStart);
            }
            // Vice display holds only for users whose type is neither "teacher" nor "assistant"
            // (lower-cased enum names), whose ScreenExtension flag is true, and only while at
            // least two monitors are present. A null ScreenExtension gives false.
            IsViceDisplay = viewModel.Type != InteractionUserType.Teacher.ToString().ToLower()
                && viewModel.Type != InteractionUserType.Assistant.ToString().ToLower()
                && (viewModel.ScreenExtension?.IsViceDisplay == true)
                && SystemInformation.MonitorCount >=2;   //isViceDisplay is used to indicate whether the window is displayed on the second monitor
        }

        protected virtual void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Becoming visible under the same stage, uid and camera conditions as UpdateView
            // starts rendering. This path does not check IsRendering, so it can send a start even
            // while already rendering.
            if (FloatingWindow.IsOnStage && !string.IsNullOrWhiteSpace(InteractiveUid) 
                && this.IsVisible && !FloatingWindow.IsCameraMute)
            {
                ChangeInteractiveWindowRenderStateAsync(RenderState.RenderStateStart);
            }

            // Hiding sends a disable request, but not after close, because OnClosed has already
            // sent the enable state.
            if (!string.IsNullOrWhiteSpace(InteractiveUid) && !this.IsVisible && !IsClosed)
            {
                ChangeInteractiveWindowRenderStateAsync(RenderState.RenderStateDisable);
            }
        }

        protected async Task ChangeInteractiveWindowRenderStateAsync(RenderState renderState)
        {
            // For any state other than start, IsRendering is cleared before the await, so it is
            // already false while the request is in flight.
            if (renderState != RenderState.RenderStateStart)
            {
                IsRendering = false;
            }
            IntPtr intPtr = GetWindowHandle();
            // Without a current room no request is sent. For a start request, IsRendering then
            // keeps its old value.
            ILiveRoom room = Container.Current.Get<ILiveRoomManager>()?.Current;
            if (room != null)
            {
                ICalnelioLiveServer calnelioLiveServer = room.LiveService.CalnelioLiveServer;
                InteractiveWindowRenderInfo renderInfo = new InteractiveWindowRenderInfo
                {
                    HWnd = intPtr.ToInt64(),
                    Uid = InteractiveUid ?? string.Empty,
                    RenderState = renderState,
                    Guid = _guid
                };
                // ConfigureAwait(true) resumes on the captured context, so IsRendering is written
                // back on the window's thread.
                LiveTaskResult result = await calnelioLiveServer.ChangeInteractiveWindowRenderStateAsync(renderInfo).ConfigureAwait(true);
                // IsRendering becomes true only when a start request reports success. A failed
                // start, or any other state, leaves it false.
                IsRendering = renderState == RenderState.RenderStateStart && result.IsSuccessful;
            }
        }
    }
}
