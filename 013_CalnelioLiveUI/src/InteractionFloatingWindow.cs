/*
 * Base for transparent windows laid over an interaction window. The constructor ties the overlay
 * to its target: every move or resize copies the target's position and actual size, and closing
 * the target closes the overlay. IsOpen shows the overlay owned by the target or hides it, and
 * does nothing once the overlay is closed. Subclasses supply UpdateView and the drag and stage
 * events, and send page callbacks through RaiseBrowserJsMethodCallbackEvent.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Sytazo.EasiNote.Web;
using Calnelio.Live.Api;
using Newtonsoft.Json;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 互动窗口上的浮窗基类：透明、无边框，盖在互动窗口（视频画面）上，跟随它移动、缩放和关闭，
    /// 显示昵称、标签和按钮，并把拖动交给互动窗口
    /// </summary>
    public abstract class InteractionFloatingWindow : Window, IInteractionFloatingWindow
    {
        /// <summary>
        /// Defaults: peak 0, gradient visible, dragging enabled, tag and limit hint collapsed,
        /// empty nickname, limit type Camera.
        /// </summary>
        public static readonly DependencyProperty MicrophonePeakProperty =
            DependencyProperty.Register(nameof(MicrophonePeak), typeof(double), typeof(InteractionFloatingWindow), new PropertyMetadata(0d));

        public static readonly DependencyProperty GradientVisibilityProperty =
            DependencyProperty.Register(nameof(GradientVisibility), typeof(Visibility), typeof(InteractionFloatingWindow), new PropertyMetadata(Visibility.Visible));

        public static readonly DependencyProperty IsTranslateTransformEnabledProperty =
            DependencyProperty.Register(nameof(IsTranslateTransformEnabled), typeof(bool), typeof(InteractionFloatingWindow), new PropertyMetadata(true));

        public static readonly DependencyProperty WindowTagVisibilityProperty =
            DependencyProperty.Register(nameof(WindowTagVisibility), typeof(Visibility), typeof(InteractionFloatingWindow), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty NickNameProperty =
            DependencyProperty.Register(nameof(NickName), typeof(string), typeof(InteractionFloatingWindow), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty LimitHintVisibilityProperty =
            DependencyProperty.Register(nameof(LimitHintVisibility), typeof(Visibility), typeof(InteractionFloatingWindow), new PropertyMetadata(Visibility.Collapsed));

        public static readonly DependencyProperty LimitTypeProperty =
            DependencyProperty.Register(nameof(LimitType), typeof(LimitType), typeof(InteractionFloatingWindow), new PropertyMetadata(LimitType.Camera));

        protected InteractionFloatingWindow(IInteractionWindow targetWindow)
        {
            TargetWindow = targetWindow;
            // These are set before the window is ever shown. WPF forbids changing
            // AllowsTransparency after that, and transparency requires WindowStyle None.
            WindowStyle = WindowStyle.None;
            AllowsTransparency = true;
            Background = Brushes.Transparent;
            ShowInTaskbar = false;
            // The overlay neither appears in the taskbar nor takes focus when shown, so showing it
            // doesn't activate it.
            ShowActivated = false;
            ResizeMode = ResizeMode.NoResize;
            // The handlers ignore the event arguments and always re-read the target's current
            // position and size.
            targetWindow.LocationChanged += (_, _) => FollowTargetWindow();
            targetWindow.SizeChanged += (_, _) => FollowTargetWindow();
            // Closing the target closes this window, which then sets IsClosed through the handler
            // below.
            targetWindow.Closed += (_, _) => Close();
            Closed += (_, _) => IsClosed = true;
        }

        public IInteractionWindow TargetWindow { get; }

        public string NickName
        {
            get => (string)GetValue(NickNameProperty);
            set => SetValue(NickNameProperty, value);
        }

        /// <summary>
        /// 麦克风峰值大小，0-1
        /// </summary>
        public double MicrophonePeak
        {
            get => (double)GetValue(MicrophonePeakProperty);
            set => SetValue(MicrophonePeakProperty, value);
        }

        /// <summary>
        /// The interface uses float: reads narrow the double and writes widen it, so a value like
        /// 0.5 round-trips exactly.
        /// </summary>
        float IInteractionFloatingWindow.MicrophonePeak
        {
            get => (float)MicrophonePeak;
            set => MicrophonePeak = value;
        }

        public Visibility GradientVisibility
        {
            get => (Visibility)GetValue(GradientVisibilityProperty);
            set => SetValue(GradientVisibilityProperty, value);
        }

        public bool IsTranslateTransformEnabled
        {
            get => (bool)GetValue(IsTranslateTransformEnabledProperty);
            set => SetValue(IsTranslateTransformEnabledProperty, value);
        }

        public Visibility WindowTagVisibility
        {
            get => (Visibility)GetValue(WindowTagVisibilityProperty);
            set => SetValue(WindowTagVisibilityProperty, value);
        }

        public Visibility LimitHintVisibility
        {
            get => (Visibility)GetValue(LimitHintVisibilityProperty);
            set => SetValue(LimitHintVisibilityProperty, value);
        }

        public LimitType LimitType
        {
            get => (LimitType)GetValue(LimitTypeProperty);
            set => SetValue(LimitTypeProperty, value);
        }

        public bool IsMute { get; protected set; }

        public bool IsCameraMute { get; protected set; }

        public bool IsOnStage { get; protected set; }

        public bool IsClosed { get; private set; }

        /// <summary>
        /// 打开时以互动窗口为所有者显示在它上面，关闭时隐藏
        /// </summary>
        public bool IsOpen
        {
            // Reads visibility, so Hide and a later Show flip it without closing the window.
            get => IsVisible;
            set
            {
                // A closed WPF window can't be shown again, so both showing and hiding are ignored
                // after close.
                if (IsClosed)
                {
                    return;
                }

                if (value)
                {
                    // Owner is set before each show, and an owned window stays above its owner.
                    // The position is synced before Show so the overlay doesn't first appear at a
                    // stale place.
                    Owner = TargetWindow.Self;
                    FollowTargetWindow();
                    Show();
                }
                else
                {
                    Hide();
                }
            }
        }

        public event EventHandler<BrowserJsMethodCallbackEventArgs>? BrowserJsMethodCallback;

        public abstract event DragStartedEventHandler? TranslateTransformStart;

        public abstract event EventHandler<DragDeltaEventArgs>? TranslateTransformDelta;

        public abstract event DragCompletedEventHandler? TranslateTransformCompleted;

        public abstract event EventHandler? TranslateTransformDoubleClick;

        public abstract event EventHandler? StageStateChanged;

        public abstract void UpdateView(InteractionWindowViewModel viewModel);

        /// <summary>
        /// 通知网页：字符串原样作为参数，其他对象序列化为 JSON
        /// </summary>
        protected void RaiseBrowserJsMethodCallbackEvent(string methodName, object args)
        {
            // Example: the string "mute" is passed as mute, not as the JSON string "\"mute\"",
            // while an info object becomes its JSON object text.
            var json = args as string ?? JsonConvert.SerializeObject(args);
            // With no handler attached, the call is dropped silently.
            BrowserJsMethodCallback?.Invoke(this, new BrowserJsMethodCallbackEventArgs(methodName, json));
        }

        private void FollowTargetWindow()
        {
            // ActualWidth and ActualHeight are used, so the overlay matches the target's rendered
            // size rather than its requested Width and Height.
            Left = TargetWindow.Left;
            Top = TargetWindow.Top;
            Width = TargetWindow.ActualWidth;
            Height = TargetWindow.ActualHeight;
        }
    }
}
