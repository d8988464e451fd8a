/*
 * Drives the floating window over a student's video from view models and forwards its
 * interactions. UpdateView applies a partial view model field by field. A microphone click is sent
 * to the web page as a callback instead of changing local state. Drag events are passed straight
 * through to TransformControl, and a change of LimitType swaps the hint text.
 */
using System;
using System.Windows;
using System.Windows.Controls.Primitives;
using Sytazo.Windows.Localization;
using Calnelio.Live.Api;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 学生连麦画中画上的浮窗：昵称、标签、麦克风按钮和不能拖动时的提示
    /// </summary>
    public partial class AudienceFloatingWindow
    {
        public AudienceFloatingWindow(IInteractionWindow interactiveWindow) : base(interactiveWindow)
        {
            InitializeComponent();
            // Bindings then resolve against this window's own properties.
            DataContext = this;
        }

        /// <summary>
        /// 只应用视图模型中有值的字段；上下台真正改变时引发 <see cref="StageStateChanged"/>
        /// </summary>
        public override void UpdateView(InteractionWindowViewModel viewModel)
        {
            // Each field counts as "no change" when null; the nickname also does when empty or
            // whitespace. A partial model therefore leaves the rest of the view as it was.
            if (!string.IsNullOrWhiteSpace(viewModel.Nickname))
            {
                NickName = viewModel.Nickname;
            }

            if (viewModel.Volume != null)
            {
                MicrophonePeak = (double)viewModel.Volume;
            }

            if (viewModel.IsMute != null)
            {
                IsMute = (bool)viewModel.IsMute;
            }

            if (viewModel.IsCameraMute != null)
            {
                IsCameraMute = (bool)viewModel.IsCameraMute;
            }

            if (viewModel.TagInfo != null)
            {
                TagTextBlock.Text = viewModel.TagInfo.Text;
                // Collapsed rather than hidden, so a hidden tag takes no layout space.
                WindowTagVisibility = viewModel.TagInfo.IsVisible ? Visibility.Visible : Visibility.Collapsed;
            }

            // Example: if the student is already on stage and the model says true again, nothing
            // is raised. Going from false to true sets the flag and raises StageStateChanged once.
            if (viewModel.IsOnStage != null && IsOnStage != (bool)viewModel.IsOnStage)
            {
                IsOnStage = (bool)viewModel.IsOnStage;
                StageStateChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            // The hint text is refreshed only when LimitType changes, picking one of two localized
            // strings.
            if (e.Property == LimitTypeProperty)
            {
                LimitHintTextBlock.Text = LimitType == LimitType.Camera
                    ? Lang.Get("Lang.CloudClassroom.Tips.MaxCountLimit")
                    : Lang.Get("Lang.CloudClassroom.Tips.CameraMuteLimit");
            }
        }

        /// <summary>
        /// 台上学生的麦克风按钮请网页切换其静音状态
        /// </summary>
        private void MicrophoneSwitchButton_OnClick(object sender, RoutedEventArgs e)
        {
            // Clicks while the student is off stage do nothing.
            if (!IsOnStage)
            {
                return;
            }

            // IsChecked carries the requested state, the opposite of IsMute. IsMute itself changes
            // only when a later UpdateView brings a value.
            RaiseBrowserJsMethodCallbackEvent("NotifyVideoInteractionButtonClicked",
                new InteractionWindowButtonClickedInfo(TargetWindow.InteractiveUid, InteractionWindowButtonNames.Mute)
                {
                    IsChecked = !IsMute
                });
        }

        /// <summary>
        /// Subscribing here subscribes directly to TransformControl; this window keeps no handler
        /// list of its own for drag events.
        /// </summary>
        public override event DragStartedEventHandler? TranslateTransformStart
        {
            add => TransformControl.TranslateTransformStart += value;
            remove => TransformControl.TranslateTransformStart -= value;
        }

        public override event EventHandler<DragDeltaEventArgs>? TranslateTransformDelta
        {
            add => TransformControl.TranslateTransformDelta += value;
            remove => TransformControl.TranslateTransformDelta -= value;
        }

        public override event DragCompletedEventHandler? TranslateTransformCompleted
        {
            add => TransformControl.TranslateTransformCompleted += value;
            remove => TransformControl.TranslateTransformCompleted -= value;
        }

        public override event EventHandler? TranslateTransformDoubleClick
        {
            add => TransformControl.TranslateTransformDoubleClick += value;
            remove => TransformControl.TranslateTransformDoubleClick -= value;
        }

        public override event EventHandler? StageStateChanged;
    }
}
