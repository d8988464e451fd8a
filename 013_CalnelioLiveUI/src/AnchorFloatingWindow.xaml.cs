/*
 * Drives the floating tag that sits on an interaction video window and shows one participant's
 * nickname, microphone level, mute state, camera state, tag and stage status. UpdateView merges a
 * partial view model into these properties and raises StageStateChanged only when the stage flag
 * actually changes. OnLoaded sets up the controls once, based on the user type and on whether the
 * window belongs to the current user. The microphone and camera buttons either ask the live server
 * to toggle the current user's device, flipping local state only on success and then notifying the
 * browser side, or, for another participant, forward a "mute" click to the browser. Drag events
 * are relayed straight to TransformControl.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sytazo.Composition;
using Sytazo.EasiNote;
using Sytazo.EasiNote.Account.Datum;
using Sytazo.Windows.Localization;
using Calnelio.Live.Api;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// AnchorFloatingWindow.xaml 的交互逻辑
    /// </summary>
    public partial class AnchorFloatingWindow : InteractionFloatingWindow, IInteractionFloatingWindow
    {
        #region 构造函数

        public AnchorFloatingWindow(IInteractionWindow interactiveWindow) : base(interactiveWindow)
        {
            InitializeComponent();
            // Per-user setup waits for Loaded so that the XAML controls it changes, such as
            // CameraSwitchButton and TagBorder, already exist.
            Loaded += OnLoaded;
        }

        #endregion

        #region 公共方法

        /// <summary>
        /// A null field means "unchanged", so callers may send only what changed. For example, a
        /// view model with only Volume = 0.4 updates MicrophonePeak and leaves the mute, camera,
        /// tag and stage states as they were.
        /// </summary>
        public override void UpdateView(InteractionWindowViewModel viewModel)
        {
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
                // Text and visibility are applied together, so a TagInfo with IsVisible false
                // still overwrites the tag text.
                WindowTagVisibility = viewModel.TagInfo.IsVisible ? Visibility.Visible : Visibility.Collapsed;
            }

            //老师本人，不显示台上/台下提醒
            if (TargetWindow.UserType == InteractionUserType.Teacher && TargetWindow.IsCurrentUser)
            {
                // The current teacher is held on stage whatever viewModel.IsOnStage says, and no
                // StageStateChanged is raised for them here.
                IsOnStage = true;
            }
            else
            {
                if (viewModel.IsOnStage != null)
                {
                    // The old value is compared before it is assigned, so the event fires only on
                    // a real transition. If IsOnStage is false and true arrives, the event is
                    // raised once; a repeated true raises nothing.
                    var notifyStageStateChanged = IsOnStage != (bool)viewModel.IsOnStage!;
                    IsOnStage = (bool)viewModel.IsOnStage!;
                    if (notifyStageStateChanged)
                    {
                        StageStateChanged?.Invoke(this, EventArgs.Empty);
                    }
                }
            }
        }

        #endregion

        #region Event Handlers

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            if (TargetWindow.UserType == InteractionUserType.Teacher && TargetWindow.IsCurrentUser)
            {
                // The teacher's own nickname comes from the signed-in account rather than from the
                // view model.
                NickName = ((IAccountCurrentInfo)EN.Account).CurrentUserNickname;
                IsOnStage = true;
            }

            if (TargetWindow.UserType == InteractionUserType.Teacher && !TargetWindow.IsCurrentUser)
            {
                // For another teacher the microphone button shows a disabled cursor, and
                // MicrophoneSwitchButton_OnClick returns early on this flag, so the button only
                // displays state.
                MicrophoneMuteSwitchButton.IsShowDisableCursor = true;
            }

            if (TargetWindow.UserType == InteractionUserType.Assistant)
            {
                // Assistants get an orange tag background; other user types keep the one set in
                // XAML.
                TagBorder.Background = new SolidColorBrush(Color.FromRgb(254, 126, 3));
            }

            //可操作自己的摄像头
            if (TargetWindow.IsCurrentUser)
            {
                // Only the current user gets the camera button, and the background's MinWidth
                // grows to 60 to fit it.
                CameraSwitchButton.Visibility = Visibility.Visible;
                BgBorder.MinWidth = 60;
            }
        }

        #region 控制按钮

        /// <summary>
        /// 麦克风开关 ToolTip 打开时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void MicrophoneMuteSwitchToolTip_OnOpened(object sender, RoutedEventArgs e)
        {
            if (sender is ToolTip toolTip)
            {
                // The text is chosen each time the tooltip opens, from the current IsMute, so it
                // names the action a click would perform: unmute when muted, mute otherwise.
                toolTip.Content = IsMute ? Lang.Get("Lang.CloudClassroom.Tips.CancelMute") : Lang.Get("Lang.CloudClassroom.Tips.Mute");
            }
        }

        /// <summary>
        /// 摄像头开关 ToolTip 打开时
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CameraMuteSwitchToolTip_OnOpened(object? sender, RoutedEventArgs e)
        {
            if (sender is ToolTip toolTip)
            {
                toolTip.Content =
                    IsCameraMute
                        ? Lang.Get("Lang.CloudClassroom.Tips.CancelMuteCamera")
                        : Lang.Get("Lang.CloudClassroom.Tips.MuteCamera");
            }
        }

        /// <summary>
        /// 麦克风按钮状态改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MicrophoneSwitchButton_OnClick(object sender, RoutedEventArgs e)
        {
            // This flag is set in OnLoaded for another teacher's window, and such clicks do
            // nothing.
            if (MicrophoneMuteSwitchButton.IsShowDisableCursor)
            {
                return;
            }

            // The button stays disabled while the request is awaited, so a second click cannot
            // start an overlapping toggle.
            MicrophoneMuteSwitchButton.IsEnabled = false;

            if (TargetWindow.IsCurrentUser)
            {
                //闭麦当前用户
                await MuteCurrentUserMicrophoneAsync();
            }
            else if (TargetWindow.UserType != InteractionUserType.Teacher && IsOnStage)
            {
                //大屏和其他老师默认静音
                OnVideoInteractionButtonClicked("mute", !IsMute);
            }

            // The button is re-enabled after either branch, and also when neither branch applies,
            // for example when the participant is off stage.
            MicrophoneMuteSwitchButton.IsEnabled = true;
        }

        /// <summary>
        /// 静音当前用户麦克风
        /// </summary>
        private async Task MuteCurrentUserMicrophoneAsync()
        {
            // The room comes from the composition container. With no current room, nothing is sent
            // and the mute state stays as it is.
            var liveRoomManager = Container.Current.Get<ILiveRoomManager>();
            var liveRoom = liveRoomManager.Current;
            if (liveRoom == null)
            {
                return;
            }

            // currentEnabledState is "microphone on" and the request asks for the opposite. For
            // example, IsMute false gives currentEnabledState true, so IsEnabled false is sent,
            // which mutes.
            var currentEnabledState = !IsMute;
            var taskResult = await liveRoom.LiveService.CalnelioLiveServer.SetLiveFunctionEnabledStateAsync(new LiveFunctionEnabledState()
            {
                FunctionName = "microphone",
                IsEnabled = !currentEnabledState
            });
            if (taskResult.IsSuccessful)
            {
                // IsMute flips only after the server reports success. A failed call leaves the UI
                // unchanged and is sent to the device log instead.
                IsMute = !IsMute;
                RaiseBrowserJsMethodCallbackEvent("NotifyLiveFunctionEnabledStateChanged", new LiveFunctionEnabledState()
                {
                    FunctionName = "microphone",
                    IsEnabled = !currentEnabledState
                });
            }
            else
            {
                LiveReportDataFactory.GetClientReportData(liveRoom.ClassId, taskResult, "设置客户端当前用户麦克风的静音状态失败")
                    .ReportDeviceLog();
            }
        }

        /// <summary>
        /// Identifies the target participant by InteractiveUid. For "mute", IsChecked carries the
        /// requested mute state, which is !IsMute at the call site.
        /// </summary>
        private void OnVideoInteractionButtonClicked(string buttonName, bool isChecked = false)
        {
            var eventArg = new InteractionWindowButtonClickedInfo(TargetWindow.InteractiveUid, buttonName)
            {
                IsChecked = isChecked
            };

            RaiseBrowserJsMethodCallbackEvent("NotifyVideoInteractionButtonClicked", eventArg);
        }

        #endregion

        #region Transfrom

        /// <inheritdoc />
        public override event System.Windows.Controls.Primitives.DragStartedEventHandler? TranslateTransformStart
        {
            // Subscribers are attached directly to TransformControl's handlers; this window stores
            // no delegates of its own.
            add => TransformControl.TranslateTransformStart += value;
            remove => TransformControl.TranslateTransformStart -= value;
        }

        /// <inheritdoc />
        public override event EventHandler<System.Windows.Controls.Primitives.DragDeltaEventArgs>? TranslateTransformDelta
        {
            add => TransformControl.TranslateTransformDelta += value;
            remove => TransformControl.TranslateTransformDelta -= value;
        }

        /// <inheritdoc />
        public override event System.Windows.Controls.Primitives.DragCompletedEventHandler? TranslateTransformCompleted
        {
            add => TransformControl.TranslateTransformCompleted += value;
            remove => TransformControl.TranslateTransformCompleted -= value;
        }

        /// <inheritdoc />
        public override event EventHandler? TranslateTransformDoubleClick
        {
            add => TransformControl.TranslateTransformDoubleClick += value;
            remove => TransformControl.TranslateTransformDoubleClick -= value;
        }

        #endregion

        /// <summary>
        /// 摄像头按钮状态改变
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void CameraSwitchButton_OnClick(object sender, RoutedEventArgs e)
        {
            // The camera toggle follows the same request-then-flip pattern as the microphone, and
            // also passes the target window's native handle as an Int64 in MuteCameraData.
            CameraSwitchButton.IsEnabled = false;
            var liveRoomManager = Container.Current.Get<ILiveRoomManager>();
            var liveRoom = liveRoomManager.Current;
            if (liveRoom != null)
            {
                var currentEnabledState = !IsCameraMute;
                var taskResult = await liveRoom.LiveService.CalnelioLiveServer.SetLiveFunctionEnabledStateAsync(new LiveFunctionEnabledState()
                {
                    FunctionName = "camera",
                    IsEnabled = !currentEnabledState,
                    Data = new MuteCameraData()
                    {
                        Handle = TargetWindow.GetWindowHandle().ToInt64()
                    }
                });
                if (taskResult.IsSuccessful)
                {
                    // After the flip, the window is repositioned only when TargetWindow is an
                    // InteractionTransformWindow; other window types skip that step.
                    IsCameraMute = !IsCameraMute;
                    (TargetWindow as InteractionTransformWindow)?.ResetWindowPosition(true, true);
                    RaiseBrowserJsMethodCallbackEvent("NotifyLiveFunctionEnabledStateChanged", new LiveFunctionEnabledState()
                    {
                        FunctionName = "camera",
                        IsEnabled = !currentEnabledState
                    });
                }
                else
                {
                    LiveReportDataFactory.GetClientReportData(liveRoom.ClassId, taskResult, "变更客户端当前用户摄像头状态失败")
                        .ReportDeviceLog();
                }
            }
            // The button is re-enabled even when no live room was found.
            CameraSwitchButton.IsEnabled = true;
        }

        /// <inheritdoc />
        public override event EventHandler? StageStateChanged;

        #endregion
    }
}
