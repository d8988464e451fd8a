/*
 * Lets a user drag, double-click or resize an interaction video window out of its original layout
 * slot into the owner's transformation area, and keeps TransformationService, the server and the
 * web page in step with it. Drag events arrive from the floating window wired up in
 * InitializeFloatingWindow. MoveWindow keeps the window inside the area while it moves, and
 * WindowTransformCompletedAdsorption decides on release whether to reset it, zoom it or report its
 * new layout. Native resizing is handled through a WndProc hook on the enter, sizing and exit
 * messages. Every state change goes through TrySetTransformationState, which claims or releases
 * this window's entry in RemovableStreamsInUse; OnInteractionWindowLayoutChanged and
 * OnInteractionWindowReset then send the new layout to the server and notify the web page. A
 * placeholder window marks the original slot while the window sits away from it.
 */
using Sytazo.Windows.Native;
using Sytazo.Windows.Native.Win32;
using Calnelio.Live.Api;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Interop;
using System.Windows.Media.Animation;
using System.Runtime.InteropServices;
using static Calnelio.Live.Api.LiveReportDataExtension;
using Sytazo.Windows.Mathematics;
using Newtonsoft.Json;
using Sytazo.IO;
using Sytazo.EasiNote;
using Container = Sytazo.Composition.Container;
using Rect = System.Windows.Rect;
using Point = System.Windows.Point;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// Derived windows must call InitializeFloatingWindow for drag and double-click gestures to
    /// reach this class; native resize works once the window's source is initialized.
    /// </summary>
    public abstract class InteractionTransformWindow : InteractionWindow
    {
        /// <summary>
        /// Classifies the window's vertical extent, in owner coordinates, against the top of the
        /// transformation area.
        /// </summary>
        private enum TransformationScope
        {
            /// <summary>
            /// The window's bottom edge is at or above the area's top.
            /// </summary>
            None = 0,
            /// <summary>
            /// The window straddles the area's top edge.
            /// </summary>
            Part = 1,
            /// <summary>
            /// The window's top edge is at or below the area's top.
            /// </summary>
            All = 2
        }

        /// <summary>
        /// Jitter threshold for the first delta of a drag. A first delta of (3, 3) is ignored,
        /// while (5, 0) starts moving because one axis reaches 4.
        /// </summary>
        private const double MinMoveChanged = 4;
        /// <summary>
        /// Becomes true once a drag crosses MinMoveChanged; cleared at drag start and at
        /// completion, so each drag needs its own threshold crossing.
        /// </summary>
        private bool _isTranslateChanged;
        /// <summary>
        /// Window bounds captured when a drag or native resize starts. They are compared with the
        /// final bounds to decide whether the layout must be reported.
        /// </summary>
        private Rect _transformStartRect;
        /// <summary>
        /// Kept so a running reset animation can be stopped before a new one starts.
        /// </summary>
        private Storyboard _resetAnimation;
        /// <summary>
        /// Kept so a running enlarge animation can be stopped before a new enlarge or a reset
        /// starts.
        /// </summary>
        private Storyboard _dragOverAnimation;
        /// <summary>
        /// Created lazily by ShowPlaceholderWindow and created again after it has been closed.
        /// </summary>
        private PlaceholderWindow _placeholderWindow;
        /// <summary>
        /// Maps the three handled window messages to handlers. It is filled in OnSourceInitialized
        /// before the hook that reads it is added.
        /// </summary>
        private Dictionary<WM, MessageHandler> _messageTable;
        /// <summary>
        /// Bounds saved when entering Maximized; a double-click out of Maximized restores them when
        /// the previous state was Zoomed.
        /// </summary>
        private Rect _latestRectBeforeMaximization;
        /// <summary>
        /// Shared by every instance and only ever incremented, so each window that becomes a vice
        /// display gets a larger order number than the ones before it.
        /// </summary>
        private static int _latestViceDisplayOrder = 0;

        /// <summary>
        /// The service is assigned before InitializeBinding because every binding and size property
        /// uses it as a source.
        /// </summary>
        protected InteractionTransformWindow(string uid, InteractionUserType userType, TransformationService transformationService) : base(uid, userType)
        {
            TransformationService = transformationService;
            LocationChanged += OnLocationChanged;
            IsVisibleChanged += OnIsVisibleChanged;
            InitializeBinding();
        }

        /// <summary>
        /// Distance threshold measured from CorrectTop. For a normal height of 180 it is 180 / 3 *
        /// 2 = 120.
        /// </summary>
        private double TriggerValue => TransformationService.NormalSize.Height / 3 * 2;

        private double NormalWindowWidth => TransformationService.NormalSize.Width;

        private double NormalWindowHeight => TransformationService.NormalSize.Height;

        /// <summary>
        /// 是否正在平移
        /// </summary>
        public bool IsMoving { get; private set; }

        /// <summary>
        /// Supplies the area geometry, the original slot positions, the stream table and the enable
        /// flags that this class reads and writes.
        /// </summary>
        public TransformationService TransformationService { get; }

        /// <summary>
        /// Holds the state that was active before the latest transition into a non-Closed state.
        /// Transitions to Closed leave it unchanged, so callers can tell whether an enlargement
        /// started from Closed.
        /// </summary>
        public InteractionWindowState LatestTransformationState { get; private set; }

        /// <summary>
        /// Read-only wrapper; writes go through TrySetTransformationState so stream ownership stays
        /// consistent with the state.
        /// </summary>
        public InteractionWindowState InteractionWindowState => (InteractionWindowState)GetValue(InteractionWindowStateProperty);

        /// <summary>
        /// Moves the window back to its slot, then tells the server. The server call runs even when
        /// the local transition to Closed fails.
        /// </summary>
        public void ResetWindowPosition(bool isPlayAnimation = true,bool isNotifyWeb = true)
        {
            InnerResetWindowPosition(isPlayAnimation);
            OnInteractionWindowReset(isNotifyWeb);
        }

        /// <summary>
        /// Closes the placeholder and releases this window's stream through the reset call before
        /// unhooking the message hook.
        /// </summary>
        protected override void OnClosed(object sender, EventArgs e)
        {
            ClosePlaceholderWindow();
            OnInteractionWindowReset(true);
            _hWndSource?.RemoveHook(WndProc);
            _hWndSource?.Dispose();
            base.OnClosed(sender, e);
        }

        /// <summary>
        /// Whenever the binding switches ResizeMode to CanResize on a visible, initialized window,
        /// the maximize-box style bit is cleared again so the system frame cannot maximize the
        /// window.
        /// </summary>
        protected override void OnPropertyChanged(DependencyPropertyChangedEventArgs e)
        {
            base.OnPropertyChanged(e);
            if (e.Property.Name == nameof(ResizeMode) && IsInitialized && IsVisible && ResizeMode == ResizeMode.CanResize)
            {
                DisableMaximizeBox(GetWindowHandle());
            }
        }

        /// <summary>
        /// Each location change can move the window onto or off its slot, so the placeholder is
        /// re-evaluated.
        /// </summary>
        protected virtual void OnLocationChanged(object sender, EventArgs e)
        {
            UpdatePlaceholderWindowState();
        }

        /// <summary>
        /// Opening the floating window follows this window's visibility, and the placeholder hides
        /// when this window is hidden.
        /// </summary>
        protected override void OnIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            base.OnIsVisibleChanged(sender, e);
            UpdateFloatingWindowOpenState();
            UpdatePlaceholderWindowState();
        }

        /// <summary>
        /// The original slot comes from OrderNumber, so a new number moves the slot the placeholder
        /// tracks.
        /// </summary>
        protected override void OnOrderNumberChanged()
        {
            UpdatePlaceholderWindowState();
        }

        /// <summary>
        /// The bindings are one-way from the service and this window. ResizeMode combines the two
        /// enable flags with the current state, and the max size also depends on IsViceDisplay.
        /// </summary>
        private void InitializeBinding()
        {
            // ScaleEnabledToResizeModeConverter receives the control-enabled flag, the
            // transformation-enabled flag and InteractionWindowState, in that order.
            SetBinding(ResizeModeProperty, new MultiBinding
            {
                Mode = BindingMode.OneWay,
                Bindings =
                {
                    new Binding { Path = new PropertyPath(nameof(TransformationService.IsTransformationControlEnabled)), Source = TransformationService },
                    new Binding { Path = new PropertyPath(nameof(TransformationService.IsTransformationEnabled)), Source = TransformationService },
                    new Binding { Path = new PropertyPath(nameof(InteractionWindowState)), Source = this }
                },
                Converter = new ScaleEnabledToResizeModeConverter()
            });
            SetBinding(MinHeightProperty, new Binding
            {
                Path = new PropertyPath(nameof(TransformationService.CorrectMinHeight)),
                Source = TransformationService
            });
            SetBinding(MinWidthProperty, new Binding
            {
                Path = new PropertyPath(nameof(TransformationService.CorrectMinWidth)),
                Source = TransformationService
            });
            // Max height and max width use the same converter with IsViceDisplay first and the
            // service's corrected maximum second.
            SetBinding(MaxHeightProperty, new MultiBinding
            {
                Mode = BindingMode.OneWay,
                Bindings =
                {
                    new Binding { Path = new PropertyPath(nameof(IsViceDisplay)), Source = this },
                    new Binding { Path = new PropertyPath(nameof(TransformationService.CorrectMaxHeight)), Source = TransformationService }
                },
                Converter = new InteractionWindowMaxSizeConverter()
            });
            SetBinding(MaxWidthProperty, new MultiBinding
            {
                Mode = BindingMode.OneWay,
                Bindings =
                {
                    new Binding { Path = new PropertyPath(nameof(IsViceDisplay)), Source = this },
                    new Binding { Path = new PropertyPath(nameof(TransformationService.CorrectMaxWidth)), Source = TransformationService }
                },
                Converter = new InteractionWindowMaxSizeConverter()
            });
        }

        /// <summary>
        /// Returns false without moving the window when the transition to Closed fails, which
        /// happens only when removing the stream entry fails. Top is set to CorrectTop before the
        /// animation or snap that takes the window to its slot.
        /// </summary>
        private bool InnerResetWindowPosition(bool isPlayAnimation)
        {
            if (InteractionWindowState != InteractionWindowState.Closed && !TrySetTransformationState(InteractionWindowState.Closed))
            {
                HidePlaceholderWindow();
                return false;
            }
            Top = TransformationService.CorrectTop;
            if (isPlayAnimation)
            {
                PlayWindowResetAnimation();
            }
            else
            {
                ResetOriginalWindowPosition();
            }
            HidePlaceholderWindow();
            return true;
        }

        /// <summary>
        /// Snaps to the slot the service computes for this window's OrderNumber, without animation.
        /// </summary>
        private void ResetOriginalWindowPosition()
        {
            var rect = TransformationService.GetOriginalWindowPosition(this, OrderNumber);
            Left = rect.Left;
            Top = rect.Top;
            Width = rect.Width;
            Height = rect.Height;
        }

        /// <summary>
        /// Closed releases this window's entry in RemovableStreamsInUse. Any other state requires
        /// an entry, either kept or newly claimed, before the state is written. Setting the current
        /// state again succeeds without side effects.
        /// </summary>
        private bool TrySetTransformationState(InteractionWindowState value)
        {
            if (value == InteractionWindowState)
            {
                return true;
            }

            // A window without an entry goes straight to Closed. A window with one stays in its
            // state if the dictionary refuses the removal.
            if (value == InteractionWindowState.Closed)
            {
                var dict = TransformationService.RemovableStreamsInUse;
                if (dict.ContainsKey(this))
                {
                    if (!dict.Remove(this))
                    {
                        return false;
                    }
                }

                SetValue(InteractionWindowStateProperty, value);
                return true;
            }
            else
            {
                WindowStyle = WindowStyle.None;
                // When no stream can be claimed, the window is sent back through
                // ResetWindowPosition, which re-enters this method with Closed.
                if (TrySetUnoccupiedStreamInfos())
                {
                    // The old state is recorded before it is overwritten, so
                    // LatestTransformationState describes where this transition came from.
                    LatestTransformationState = InteractionWindowState;
                    SetValue(InteractionWindowStateProperty, value);
                    return true;
                }
                else
                {
                    //理论上不存在这个情况，需要先检查当前状态与value的状态是否一致。----主播
                    ResetWindowPosition();
                    return false;
                }
            }
        }

        /// <summary>
        /// Succeeds at once if this window already holds a stream. Otherwise it asks the service
        /// for a free stream and records it under this window. It returns false when none is free.
        /// </summary>
        private bool TrySetUnoccupiedStreamInfos()
        {
            if (TransformationService.RemovableStreamsInUse.ContainsKey(this))
            {
                return true;
            }
            if (TransformationService.TryGetUnoccupiedStreamInfo(out var streamInfo))
            {
                if (TransformationService.RemovableStreamsInUse.ContainsKey(this))
                {
                    TransformationService.RemovableStreamsInUse[this] = streamInfo;
                }
                else
                {
                    TransformationService.RemovableStreamsInUse.Add(this, streamInfo);
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when a slot is still free or this window already holds one. With a maximum of 2 and
        /// two entries held by other windows it returns false.
        /// </summary>
        private bool CanUseTranslateStream()
        {
            return TransformationService.RemovableStreamsInUse.Count < TransformationService.MaxTransformationWindowCount || TransformationService.RemovableStreamsInUse.ContainsKey(this);
        }

        #region 窗口平移

        /// <summary>
        /// 平移开始
        /// </summary>
        protected void OnTranslateTransformStart(object sender, DragStartedEventArgs e)
        {
            // Both flags are cleared first so state from a previous gesture cannot leak into this
            // drag.
            _isDoubleClick = false;
            _isTranslateChanged = false;
            // Vice-display windows never move, and they send no transformStart notice.
            if (IsViceDisplay)
            {
                return;
            }
            var canUse = CanUseTranslateStream();
            // Moving starts only when a stream is available and the floating window reports the
            // camera as not muted. With no floating window, IsMoving stays false.
            if (canUse && _floatingWindow is { IsCameraMute: false })
            {
                IsMoving = true;
            }
            else if (_floatingWindow is not null)
            {
                // Shows the limit hint instead: the Microphone type when a stream is available (so
                // the camera is muted) and the Camera type when no stream is free.
                _floatingWindow.LimitType = canUse ? LimitType.Microphone : LimitType.Camera;
                _floatingWindow.LimitHintVisibility = Visibility.Visible;
            }
            // Start bounds are captured even when moving is refused, so a later comparison uses
            // this gesture's bounds.
            _transformStartRect.X = Left;
            _transformStartRect.Y = Top;
            _transformStartRect.Width = ActualWidth;
            _transformStartRect.Height = ActualHeight;
            NotifyTransformationStateChanged("transformStart");
        }

        /// <summary>
        /// 平移中
        /// </summary>
        protected virtual void OnTranslateTransformDelta(object sender, DragDeltaEventArgs e)
        {
            // Deltas are ignored unless the start handler enabled moving.
            if (!IsMoving)
            {
                return;
            }

            // After a double-click during this drag, the rest of the drag is ignored so the
            // toggled layout is not shifted.
            if (_isDoubleClick)
            {
                return;
            }

            // The threshold applies only until it is first crossed; after that every delta moves
            // the window, however small.
            if (!_isTranslateChanged)
            {
                if (Math.Abs(e.HorizontalChange) < MinMoveChanged && Math.Abs(e.VerticalChange) < MinMoveChanged)
                {
                    return;
                }

                _isTranslateChanged = true;
            }
            MoveWindow(e.HorizontalChange, e.VerticalChange);
            UpdatePlaceholderWindowState();
        }

        /// <summary>
        /// 平移结束
        /// </summary>
        protected void OnTranslateTransformCompleted(object sender,
            DragCompletedEventArgs e)
        {
            // Snapping runs only for a drag that actually moved. A click or a sub-threshold wiggle
            // just resets the flags.
            if (IsMoving && _isTranslateChanged)
            {
                WindowTransformCompletedAdsorption();
            }

            IsMoving = false;
            _isDoubleClick = false;
            _isTranslateChanged = false;
            if (_floatingWindow is not null)
            {
                _floatingWindow.LimitHintVisibility = Visibility.Collapsed;
            }
            NotifyTransformationStateChanged("transformCompleted");
        }

        #region 处理窗口平移后的adsorption操作

        private void WindowTransformCompletedAdsorption()
        {
            // Worked example with CorrectTop 100, area top 300, normal height 180 and so trigger
            // 120: a window at top 250 with height 180 ends at 430, straddles 300, so it is Part,
            // and value = 150 ≥ 120 leads to Zoomed.
            var scope = GetTransformationScope(out double value);
            switch (InteractionWindowState)
            {
                case InteractionWindowState.Closed:
                    switch (scope)
                    {
                        // A Closed window released fully above the area goes back to its slot.
                        case TransformationScope.None:
                            ResetWindowPosition();
                            break;
                        case TransformationScope.Part:
                            if (value >= TriggerValue)
                            {
                                // The area's top is offset by the owner's top, so
                                // TransformationArea is treated as owner-relative when it is
                                // turned into a window Top. The animation grows the window to
                                // twice its normal size.
                                if (TrySetTransformationState(InteractionWindowState.Zoomed))
                                {
                                    Top = TransformationService.TransformationArea.Top + GetOwnerRealTop();
                                    PlayWindowDragOverAnimation(NormalWindowWidth * 2, NormalWindowHeight * 2);
                                }
                            }
                            else
                            {
                                ResetWindowPosition();
                            }
                            break;
                        // Fully inside the area, no trigger check is needed and only the state
                        // change is attempted.
                        case TransformationScope.All:
                            if (TrySetTransformationState(InteractionWindowState.Zoomed))
                            {
                                PlayWindowDragOverAnimation(NormalWindowWidth * 2, NormalWindowHeight * 2);
                            }
                            break;
                    }
                    break;

                case InteractionWindowState.Zoomed:
                case InteractionWindowState.Maximized:
                    // A transformed window pulled up so it touches or leaves the area's top stays
                    // transformed only when value is strictly above the trigger; otherwise it
                    // resets to Closed.
                    if(scope == TransformationScope.None || scope == TransformationScope.Part)
                    {
                        if (value > TriggerValue)
                        {
                            Top = TransformationService.TransformationArea.Top + GetOwnerRealTop();
                            // The layout is reported only if the bounds differ from the drag-start
                            // bounds by more than 1E-05 in some component, so returning to the
                            // start position sends nothing.
                            if (!(Nearly.Equals(_transformStartRect.X, Left, 1E-05) &&
                               Nearly.Equals(_transformStartRect.Y, Top, 1E-05) &&
                               Nearly.Equals(_transformStartRect.Width, ActualWidth, 1E-05) &&
                               Nearly.Equals(_transformStartRect.Height, ActualHeight, 1E-05)))
                            {
                                OnInteractionWindowLayoutChanged();
                            }
                        }
                        else
                        {
                            ResetWindowPosition();
                        }
                    }else if (!(Nearly.Equals(_transformStartRect.X, Left, 1E-05) &&
                               Nearly.Equals(_transformStartRect.Y, Top, 1E-05) &&
                               Nearly.Equals(_transformStartRect.Width, ActualWidth, 1E-05) &&
                               Nearly.Equals(_transformStartRect.Height, ActualHeight, 1E-05)))
                    {
                        OnInteractionWindowLayoutChanged();
                    }
                    break;
            }
        }

        /// <summary>
        /// The slot location is pushed to the placeholder on every call. The placeholder is shown
        /// only while this window is visible, is not a vice display, and has moved past the slot's
        /// bottom or right edge. For a slot with top 20 and height 100, a window Top of 130 shows
        /// it.
        /// </summary>
        private void UpdatePlaceholderWindowState()
        {
            var rect = TransformationService.GetOriginalWindowPosition(this, OrderNumber);
            _placeholderWindow?.UpdateLocation(rect);
            if (IsVisible)
            {
                if(rect.Top + rect.Height < Top || rect.Left+rect.Width < Left)
                {
                    if (!IsViceDisplay)
                    {
                        ShowPlaceholderWindow();
                        return;
                    }
                }
            }
            HidePlaceholderWindow();
        }

        /// <summary>
        /// The placeholder gets this window's owner so it stacks with the same parent window.
        /// </summary>
        private void ShowPlaceholderWindow()
        {
            if (_placeholderWindow is null || _placeholderWindow.IsClosed)
            {
                _placeholderWindow = new PlaceholderWindow(this) { Owner = Owner };
            }
            _placeholderWindow.Show();
        }

        /// <summary>
        /// Closed or never-created placeholders are skipped, so hiding is safe to call repeatedly.
        /// </summary>
        private void HidePlaceholderWindow()
        {
            if (_placeholderWindow is null || _placeholderWindow.IsClosed)
            {
                return;
            }
            _placeholderWindow.Hide();
        }

        /// <summary>
        /// Closing is skipped when there is nothing open; a later ShowPlaceholderWindow creates a
        /// new instance.
        /// </summary>
        private void ClosePlaceholderWindow()
        {
            if (_placeholderWindow is null || _placeholderWindow.IsClosed)
            {
                return;
            }
            _placeholderWindow.Close();
        }

        /// <summary>
        /// The owner's Top is used only while the owner is in the Normal state. Otherwise the value
        /// comes from converting the owner's origin to screen coordinates and back.
        /// </summary>
        private double GetOwnerRealTop()
        {
            if (Owner.WindowState == WindowState.Normal)
            {
                return Owner.Top;
            } 
            else
            {
                var screenPoint = Owner.PointToScreen(new Point(0, 0));
                return Owner.PointFromScreen(screenPoint).Y;
            }
        }

        /// <summary>
        /// The horizontal counterpart of GetOwnerRealTop, using the same rule.
        /// </summary>
        private double GetOwnerRealLeft()
        {
            if(Owner.WindowState == WindowState.Normal)
            {
                return Owner.Left;
            }
            else
            {
                var screenPoint = Owner.PointToScreen(new Point(0, 0));
                return Owner.PointFromScreen(screenPoint).X;
            }
        }
        #endregion

        #region 动画处理部分

        /// <summary>
        /// 拖动过程动画（100ms）
        /// </summary>
        private void PlayWindowDragOverAnimation(double toWidth, double toHeight)
        {
            // Any running enlarge animation is stopped so two storyboards do not drive Width and
            // Height at once.
            _dragOverAnimation?.Stop();
            _dragOverAnimation = new Storyboard();
            var widthAnimation = new DoubleAnimation()
            {
                Duration = TimeSpan.FromMilliseconds(100),
                To = toWidth
            };
            var heightAnimation = new DoubleAnimation()
            {
                Duration = TimeSpan.FromMilliseconds(100),
                To = toHeight
            };
            Storyboard.SetTarget(widthAnimation, this);
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath("Width"));
            Storyboard.SetTarget(heightAnimation, this);
            Storyboard.SetTargetProperty(heightAnimation, new PropertyPath("Height"));
            // The completion handler sets the final size and reports the layout; the handler is
            // detached again when it runs.
            _dragOverAnimation.Completed += DragOverAnimationOnCompleted;
            _dragOverAnimation.Children.Add(widthAnimation);
            _dragOverAnimation.Children.Add(heightAnimation);
            _dragOverAnimation.Begin();
        }

        /// <summary>
        /// The animations hold their end values until they are removed with a null BeginAnimation;
        /// without this, the size assignments below would have no visible effect.
        /// </summary>
        private void DragOverAnimationOnCompleted(object sender, EventArgs e)
        {
            _dragOverAnimation.Completed -= DragOverAnimationOnCompleted;
            BeginAnimation(HeightProperty, null);
            BeginAnimation(WidthProperty, null);
            // The animated size is only a transition. For a normal size of 320 × 180, the window
            // animates to 640 × 360 and then jumps to 832 × 468, which is 2.6 times normal.
            if (InteractionWindowState == InteractionWindowState.Zoomed)
            {
                Width = NormalWindowWidth * 2.6;
                Height = NormalWindowHeight * 2.6;
            }
            if (InteractionWindowState == InteractionWindowState.Maximized)
            {
                Width = TransformationService.TransformationArea.Width;
                Height = TransformationService.TransformationArea.Height;
            }
            // Pushes the window back inside the area after it has grown past an edge.
            CorrectMoveMargin();
            //说明推流数据是推送成功的；如果不成功会走ResetWindowPosition
            if(LatestTransformationState == InteractionWindowState.Closed && InteractionWindowState != InteractionWindowState.Closed)
            {
                //发送变更
                OnInteractionWindowLayoutChanged();
                // Reports the enlargement event with the drag way, only on the first transition
                // out of Closed.
                EN.Collection.ReportEvent("live_room_videowind_enlarge", new Dictionary<string, object>
                {
                    { "way", "拖动放大" }
                });
            }
        }

        /// <summary>
        /// 窗口回弹动画(200ms)
        /// </summary>
        private void PlayWindowResetAnimation()
        {
            // Both storyboards are stopped so an enlarge in progress cannot fight the return
            // animation.
            _dragOverAnimation?.Stop();
            _resetAnimation?.Stop();
            _resetAnimation = new Storyboard();
            // Left, Top, Width and Height all animate for 200 ms to the slot rectangle computed
            // now. A slot change during the animation is picked up in the completion handler.
            var rect = TransformationService.GetOriginalWindowPosition(this, OrderNumber);
            var leftAnimation = new DoubleAnimation()
            {
                Duration = TimeSpan.FromMilliseconds(200),
                To = rect.Left
            };
            var topAnimation = new DoubleAnimation()
            {
                Duration = TimeSpan.FromMilliseconds(200),
                To = rect.Top
            };
            var widthAnimation = new DoubleAnimation()
            {
                Duration = TimeSpan.FromMilliseconds(200),
                To = rect.Width
            };
            var heightAnimation = new DoubleAnimation()
            {
                Duration = TimeSpan.FromMilliseconds(200),
                To = rect.Height
            };

            Storyboard.SetTarget(leftAnimation, this);
            Storyboard.SetTargetProperty(leftAnimation, new PropertyPath("Left"));
            Storyboard.SetTarget(topAnimation, this);
            Storyboard.SetTargetProperty(topAnimation, new PropertyPath("Top"));
            Storyboard.SetTarget(widthAnimation, this);
            Storyboard.SetTargetProperty(widthAnimation, new PropertyPath("Width"));
            Storyboard.SetTarget(heightAnimation, this);
            Storyboard.SetTargetProperty(heightAnimation, new PropertyPath("Height"));
            _resetAnimation.Completed += ResetAnimationOnCompleted;
            _resetAnimation.Children.Add(leftAnimation);
            _resetAnimation.Children.Add(topAnimation);
            _resetAnimation.Children.Add(widthAnimation);
            _resetAnimation.Children.Add(heightAnimation);
            _resetAnimation.Begin();
        }

        /// <summary>
        /// Clears the held animated values, then snaps to the current slot only if the window is
        /// still Closed, because a new transformation may have started during the animation.
        /// </summary>
        private void ResetAnimationOnCompleted(object sender, EventArgs e)
        {
            _resetAnimation.Completed -= ResetAnimationOnCompleted;
            BeginAnimation(LeftProperty, null);
            BeginAnimation(TopProperty, null);
            BeginAnimation(HeightProperty, null);
            BeginAnimation(WidthProperty, null);
            if (InteractionWindowState == InteractionWindowState.Closed)
            {
                ResetOriginalWindowPosition();
            }
        }

        /// <summary>
        /// Backing store for IsViceDisplay; writes go through the property setter so that a
        /// transformed window is reset first.
        /// </summary>
        public static readonly DependencyProperty IsViceDisplayProperty =
            DependencyProperty.Register(nameof(IsViceDisplay), typeof(bool), typeof(InteractionTransformWindow),
                new PropertyMetadata(false));

        /// <summary>
        /// 窗口当前变换状态
        /// </summary>
        public static readonly DependencyProperty InteractionWindowStateProperty =
            DependencyProperty.Register(nameof(InteractionWindowState), typeof(InteractionWindowState), typeof(InteractionTransformWindow),
                new(InteractionWindowState.Closed, PropertyChangedCallback));

        /// <summary>
        /// Has no body; the effects of a state change come from the bindings and from the callers
        /// of TrySetTransformationState.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
        }
        #endregion
        
        /// <summary>
        /// Gives the free space between the window and each edge of the allowed region, in owner
        /// coordinates; a negative side means overflow. Top and Left are measured from CorrectTop
        /// and CorrectLeft, Right and Bottom from the area's far edges. With area left 0, width
        /// 1000, X 900 and width 200, Right is -100.
        /// </summary>
        private Thickness GetRelativeDistanceMargin()
        {
            var point = GetPointToOwner();
            var transformationTop = TransformationService.CorrectTop;
            var transformationLeft = TransformationService.CorrectLeft;
            var transformationArea = TransformationService.TransformationArea;
            return new Thickness
            {
                Top = point.Y - transformationTop,
                Left = point.X - transformationLeft,
                Right = transformationArea.Width + transformationArea.Left - point.X - ActualWidth,
                Bottom = transformationArea.Height + transformationArea.Top - point.Y - ActualHeight
            };
        }

        /// <summary>
        /// 判断窗口在区域中的比例，来判定它替换的类型
        /// </summary>
        /// <param name="value">距离上部分的距离</param>
        private TransformationScope GetTransformationScope(out double value)
        {
            // Position comes from GetPointToOwner, so the scope is computed in the owner's
            // coordinate space, like the area.
            var point = GetPointToOwner();
            value = point.Y - TransformationService.CorrectTop;
            if (point.Y + ActualHeight <= TransformationService.TransformationArea.Top)
            {
                return TransformationScope.None;
            }

            if (point.Y >= TransformationService.TransformationArea.Top)
            {
                return TransformationScope.All;
            }

            return TransformationScope.Part;
        }

        /// <summary>
        /// The window is first pushed inside the area, then the offset on each axis is clamped to
        /// the space left on that side. With margin.Left 30, an offsetX of -50 becomes -30.
        /// </summary>
        private void MoveWindow(double offsetX, double offsetY)
        {
            CorrectMoveMargin();
            var margin = GetRelativeDistanceMargin();
            if (offsetX < 0 && Math.Abs(offsetX) > margin.Left)
            {
                offsetX = -margin.Left;
            }
            else if (offsetX > 0 && offsetX > margin.Right)
            {
                offsetX = margin.Right;
            }
            if (offsetY < 0 && Math.Abs(offsetY) > margin.Top)
            {
                offsetY = -margin.Top;
            }
            else if (offsetY > 0 && offsetY > margin.Bottom)
            {
                offsetY = margin.Bottom;
            }
            Left += offsetX;
            Top += offsetY;
        }

        /// <summary>
        /// Overflow on the left or top moves the window by that amount toward the inside, and
        /// overflow on the right or bottom moves it back by the negative margin. With margin.Right
        /// -100, Left decreases by 100.
        /// </summary>
        private void CorrectMoveMargin()
        {
            var margin = GetRelativeDistanceMargin();
            if (margin.Left < 0)
            {
                Left += Math.Abs(margin.Left);
            }
            if (margin.Top < 0)
            {
                Top += Math.Abs(margin.Top);
            }
            if (margin.Right < 0)
            {
                Left += margin.Right;
            }
            if (margin.Bottom < 0)
            {
                Top += margin.Bottom;
            }
        }
        #endregion

        #region 窗口大小拖动

        // 消息回调委托
        private delegate nint MessageHandler(WM uMsg, nint wParam, nint lParam, out bool handled);

        // 用于关联窗口消息
        private HwndSource _hWndSource;

        // 区分用户进行大小拖动
        protected bool IsUserResizing { get; private set; }
        // 自定义窗口大小调整
        protected override void OnSourceInitialized(EventArgs e)
        {
            // The table is built before the hook is added because WndProc reads it on every
            // message.
            _messageTable = new Dictionary<WM, MessageHandler>
            {
                { WM.ENTERSIZEMOVE, HandleEnterSizeMove },
                { WM.EXITSIZEMOVE, HandleExitSizeMove },
                { WM.SIZING, HandleSizing }
            };

            // Only after source initialization does the window have a native handle to hook.
            IntPtr hWnd = GetWindowHandle();
            _hWndSource = HwndSource.FromHwnd(hWnd);
            _hWndSource?.AddHook(WndProc);

            base.OnSourceInitialized(e);
        }

        /// <summary>
        /// Looks up the message in the table. Unlisted messages return zero and leave handled as it
        /// was passed, so WPF processes them normally.
        /// </summary>
        private nint WndProc(nint hWnd, int msg, nint wParam, nint lParam, ref bool handled)
        {
            WM message = (WM)msg;
            foreach (var resizeHandler in _messageTable)
            {
                if (resizeHandler.Key == (message))
                {
                    return resizeHandler.Value(message, wParam, lParam, out handled);
                }
            }
            return nint.Zero;
        }

        /// <summary>
        /// 开始调整大小手势
        /// </summary>
        /// <param name="uMsg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        protected virtual nint HandleEnterSizeMove(WM uMsg, nint wParam, nint lParam, out bool handled)
        {
            // The same message arrives when the system starts a move through the frame. Start
            // bounds are captured so the exit handler can detect a real change, and handled stays
            // false so default processing continues.
            CaptureMouse();
            // The floating window is hidden during the native resize, and
            // UpdateFloatingWindowOpenState reopens it on exit.
            ForcedToHideFloatingWindow();
            _transformStartRect.X = Left;
            _transformStartRect.Y = Top;
            _transformStartRect.Width = ActualWidth;
            _transformStartRect.Height = ActualHeight;
            IsUserResizing = true;
            handled = false;
            NotifyTransformationStateChanged("transformStart");
            return IntPtr.Zero;
        }

        /// <summary>
        /// 拖动大小手势完成
        /// </summary>
        /// <param name="uMsg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        protected virtual nint HandleExitSizeMove(WM uMsg, nint wParam, nint lParam, out bool handled)
        {
            // 防止因缩放而改变最大值溢出工具栏
            SetCurrentValue(MaxWidthProperty, TransformationService.CorrectMaxWidth);
            SetCurrentValue(MaxHeightProperty, TransformationService.CorrectMaxHeight);

            // A difference greater than double.Epsilon counts as a change, so almost any move or
            // resize switches the window to Zoomed, including a Maximized one, and reports it.
            if (Math.Abs(_transformStartRect.X - Left) > double.Epsilon  ||
                Math.Abs(_transformStartRect.Y - Top) > double.Epsilon ||
                Math.Abs(_transformStartRect.Width - ActualWidth) > double.Epsilon ||
                Math.Abs(_transformStartRect.Height - ActualHeight) > double.Epsilon)
            {
                if (TrySetTransformationState(InteractionWindowState.Zoomed))
                {
                    OnInteractionWindowLayoutChanged();
                }
            }

            // IsUserResizing must be false before UpdateFloatingWindowOpenState reads it, or the
            // floating window would stay closed.
            IsUserResizing = false;
            handled = false;
            ReleaseMouseCapture();
            UpdateFloatingWindowOpenState();
            NotifyTransformationStateChanged("transformCompleted");
            return IntPtr.Zero;
        }

        /// <summary>
        /// 拖动大小中(用来限制拖动范围)
        /// </summary>
        /// <param name="uMsg"></param>
        /// <param name="wParam"></param>
        /// <param name="lParam"></param>
        /// <param name="handled"></param>
        /// <returns></returns>
        private nint HandleSizing(WM uMsg, nint wParam, nint lParam, out bool handled)
        {
            // Outside a user resize the proposed rectangle passes through unchanged.
            if (!IsUserResizing)
            {
                handled = false;
                return IntPtr.Zero;
            }
            // lParam points to the proposed window rectangle in screen coordinates. It is
            // converted into owner coordinates so it can be compared with the area.
            var rect = (Sytazo.Windows.Native.Win32.Rectangle)Marshal.PtrToStructure(lParam, typeof(Sytazo.Windows.Native.Win32.Rectangle));
            var scaleTopLeft = Owner.PointFromScreen(new Point(rect.Left, rect.Top));
            var scaleBottomRight = Owner.PointFromScreen(new Point(rect.Right, rect.Bottom));
            var scaleRect =  new Sytazo.Windows.Native.Win32.Rectangle((int)scaleTopLeft.X, (int)scaleTopLeft.Y, (int)scaleBottomRight.X, (int)scaleBottomRight.Y);
            var transformationRect = TransformationService.TransformationArea;
            // Each edge is clamped separately to the area. A proposed right edge of 1040 against
            // an area right of 1000 becomes 1000, and fractional coordinates are truncated to
            // integers.
            if (scaleRect.Left < transformationRect.Left)
            {
                scaleRect.Left = (int)transformationRect.Left;
            }

            if (scaleRect.Right > transformationRect.Right)
            {
                scaleRect.Right = (int)transformationRect.Right;
            }

            if (scaleRect.Top < transformationRect.Top)
            {
                scaleRect.Top = (int)transformationRect.Top;
            }

            if (scaleRect.Bottom > transformationRect.Bottom)
            {
                scaleRect.Bottom = (int)transformationRect.Bottom;
            }
            var windowTopLeft = Owner.PointToScreen(new Point(scaleRect.Left, scaleRect.Top));
            var windowBottomRight = Owner.PointToScreen(new Point(scaleRect.Right, scaleRect.Bottom));
            rect = new Sytazo.Windows.Native.Win32.Rectangle((int)windowTopLeft.X, (int)windowTopLeft.Y, (int)windowBottomRight.X, (int)windowBottomRight.Y);
            // Writing the clamped rectangle back into lParam and marking the message handled makes
            // the system use the clamped size.
            Marshal.StructureToPtr(rect, lParam, false);
            handled = true;
            return IntPtr.Zero;
        }

        /// <summary>
        /// 禁用窗口的最大化功能
        /// </summary>
        /// <param name="hWnd"></param>
        private void DisableMaximizeBox(IntPtr hWnd)
        {
            // Read-modify-write of the window style that clears only the maximize-box bit and
            // keeps the other style bits.
            WindowStyles dwStyle = (WindowStyles)User32.GetWindowLongPtr(hWnd, GetWindowLongFields.GWL_STYLE).ToInt32();
            dwStyle &= ~WindowStyles.WS_MAXIMIZEBOX;
            User32.SetWindowLongPtr(hWnd, GetWindowLongFields.GWL_STYLE, new IntPtr((int)dwStyle));
        }

        #endregion

        /// <summary>
        /// Set when a double-click toggles the layout during a drag; it suppresses later deltas
        /// until the drag starts or completes.
        /// </summary>
        private bool _isDoubleClick;

        /// <summary>
        /// 平移过程中被双击，不会触发TranslateTransformDelta，可能CompleteTransform
        /// </summary>
        protected void OnTranslateTransformDoubleClick(object sender, EventArgs e)
        {
            // Vice-display windows, a muted camera, or no free stream leave the double-click with
            // no effect.
            if (IsViceDisplay || _floatingWindow is { IsCameraMute: true })
            {
                return;
            }

            if (!CanUseTranslateStream())
            {
                return;
            }
            _isDoubleClick = true;
            if (InteractionWindowState == InteractionWindowState.Maximized)
            {
                // Leaving Maximized goes back to where the window came from. From Closed it
                // releases the stream and snaps to the slot without animation. From Zoomed it
                // restores the bounds saved when maximizing and reports them.
                if (LatestTransformationState == InteractionWindowState.Closed && TrySetTransformationState(InteractionWindowState.Closed))
                {
                    ResetWindowPosition(false);
                }else if (LatestTransformationState == InteractionWindowState.Zoomed && TrySetTransformationState(InteractionWindowState.Zoomed))
                {
                    Top = _latestRectBeforeMaximization.Top;
                    Left = _latestRectBeforeMaximization.Left;
                    Width = _latestRectBeforeMaximization.Width;
                    Height = _latestRectBeforeMaximization.Height;
                    OnInteractionWindowLayoutChanged();
                }
            }
            else
            {
                // Any other state enters Maximized. The current bounds are saved first so a later
                // double-click can restore them.
                if (TrySetTransformationState(InteractionWindowState.Maximized))
                {
                    _latestRectBeforeMaximization = new Rect(Left, Top, ActualWidth, ActualHeight);
                    var rect = TransformationService.TransformationArea;
                    Top = rect.Top;
                    Left = rect.Left;
                    Width = rect.Width;
                    Height = rect.Height;
                    // The window now covers the area, so the placeholder marks its slot.
                    ShowPlaceholderWindow();
                    // After a successful transition, LatestTransformationState holds the state
                    // before maximizing, so the enlargement event is reported only when coming
                    // from Closed.
                    if (LatestTransformationState == InteractionWindowState.Closed)
                    {
                        OnInteractionWindowLayoutChanged();
                        EN.Collection.ReportEvent("live_room_videowind_enlarge", new Dictionary<string, object>
                        {
                            { "way", "双击放大" }
                        });
                    }
                    else if (LatestTransformationState == InteractionWindowState.Zoomed)
                    {
                        OnInteractionWindowLayoutChanged();
                    }
                }
            }
        }

        public override bool IsViceDisplay
        {
            get => (bool)GetValue(IsViceDisplayProperty);
            protected set
            {
                // Setting the current value again does nothing, so no reset or new order number is
                // triggered.
                if (value == (bool)GetValue(IsViceDisplayProperty))
                {
                    return;
                }

                // A window becoming or leaving a vice display first returns to Closed without
                // animation.
                if (InteractionWindowState != InteractionWindowState.Closed)
                {
                    ResetWindowPosition(false);
                }

                if (value)
                {
                    // Each switch into vice display takes the next global order; switching off
                    // leaves the old number in place.
                    ViceDisplayOrder = _latestViceDisplayOrder++;
                }

                SetValue(IsViceDisplayProperty, value);
            }
        }
        
        public override int ViceDisplayOrder { get; protected set; }

        /// <summary>
        /// 前端的布局变更啦。---web调用
        /// </summary>
        public void SetInteractionWindowLayout(double x, double y, double width, double height, bool isMaximization)
        {
            // The state is claimed first, and without a stream nothing is changed.
            if (!TrySetTransformationState(isMaximization
                    ? InteractionWindowState.Maximized
                    : InteractionWindowState.Zoomed))
            {
                return;
            }
            // With maximization, the x, y, width and height arguments are ignored and the window
            // fills the area.
            if (isMaximization)
            {
                _latestRectBeforeMaximization = new Rect(Left, Top, ActualWidth, ActualHeight);
                var rect = TransformationService.TransformationArea;
                Top = rect.Top;
                Left = rect.Left;
                Width = rect.Width;
                Height = rect.Height;
            }
            else
            {
                // The size is applied before moving, and MoveWindow clamps the requested position
                // to the area. From Left 100 to x 400, the offset of 300 is cut to margin.Right if
                // that is smaller.
                Width = width;
                Height = height;
                MoveWindow(x - Left, y - Top);
            }
            UpdatePlaceholderWindowState();
            // The server is told about the new size, but the web page is not notified.
            OnInteractionWindowLayoutChanged(false);
        }

        /// <summary>
        /// 通知 web 各个窗口组件的位置。
        /// </summary>
        private async void OnInteractionWindowReset(bool isNotifyWeb = true)
        {
            TransformationService.RemovableStreamsInUse.Remove(this);
            try
            {
                TransformationService.IsTransformationControlEnabled = false;
                var manager = Container.Current.Get<ILiveRoomManager>();
                if (manager.Current is not null)
                {
                    var result = await manager.Current.LiveService.CalnelioLiveServer.ResetInteractionWindowAsync(new InteractionWindowResetInfo
                    {
                        UidList = new List<string> { InteractiveUid }
                    });
                    var list = result.BusinessData;
                    if (!result.IsSuccessful || list is null)
                    {
                        // A failed or empty response is reported through the error log and leaves
                        // StitchInfos unchanged.
                        LiveReportDataFactory.GetClientReportData(TransformationService.ClassId, result,
                                "触发窗口从可移动缩放区还原至连麦窗口布局区失败！", nameof(OnInteractionWindowReset))
                            .ReportErrorLog();
                        return;
                    }

                    TransformationService.StitchInfos = list;
                    //通知web端
                    if (isNotifyWeb)
                    {
                        NotifyWebCameraLayoutChanged();
                    }
                }
            }
            catch (Exception e)
            {
                // Exceptions are logged here so none escape this async void method.
                Log.Error(e);
            }
            finally
            {
                TransformationService.IsTransformationControlEnabled = true;
            }
        }

        /// <summary>
        /// 通知 web 各个窗口组件的位置。
        /// </summary>
        private async void OnInteractionWindowLayoutChanged(bool isNotifyWeb = true)
        {
            // Windows that hold no stream have nothing to report, because the request needs the
            // stream's push URL.
            if (!TransformationService.RemovableStreamsInUse.TryGetValue(this, out var liveStreamInfo))
            {
                return;
            }
            try
            {
                TransformationService.IsTransformationControlEnabled = false;
                var manager = Container.Current.Get<ILiveRoomManager>();
                if (manager?.Current is not null)
                {
                    // Only the window's size is sent, together with the interactive uid and the
                    // push URL; the position is not part of the request.
                    var result = await manager.Current.LiveService.CalnelioLiveServer
                        .ResizeInteractionWindowAsync(new InteractionWindowResizeInfo
                        {
                            Uid = InteractiveUid,
                            Url = liveStreamInfo.PushStreamUrl,
                            Rect = new Calnelio.Live.Api.Rect
                            {
                                Height = ActualHeight,
                                Width = ActualWidth
                            }
                        });
                    var list = result.BusinessData;
                    if (!result.IsSuccessful || list is null)
                    {
                        LiveReportDataFactory.GetClientReportData(TransformationService.ClassId, result,
                                "触发通知前端布局变更失败！", nameof(OnInteractionWindowLayoutChanged))
                            .ReportErrorLog();
                        return;
                    }

                    // On success the server's stitch list replaces the service's copy before the
                    // web page is notified.
                    TransformationService.StitchInfos = list;
                    //通知web端
                    if (isNotifyWeb)
                    {
                        NotifyWebCameraLayoutChanged();
                    }
                }
            }
            catch (Exception e)
            {
                Log.Error(e);
            }
            finally
            {
                TransformationService.IsTransformationControlEnabled = true;
            }
        }

        /// <summary>
        /// Serializes the state string with the current account's resource id, not InteractiveUid,
        /// and raises it as a browser JS callback.
        /// </summary>
        private void NotifyTransformationStateChanged(string state)
        {
            var data = new InteractionWindowTransformationState
            {
                State = state,
                Uid = EN.Account.CurrentUserResourceId
            };
            RaiseBrowserJsMethodCallbackEvent("NotifyTransformationStateChanged", JsonConvert.SerializeObject(data));
        }

        /// <summary>
        /// 通知web端改动啦。
        /// </summary>
        private void NotifyWebCameraLayoutChanged()
        {
            // Layout data is built from the owner, so an owner that is not an ILiveWindow gets no
            // notification.
            if (Owner is not ILiveWindow owner)
            {
                return;
            }

            var obj = TransformationService.GetCameraLayoutData(owner);
            RaiseBrowserJsMethodCallbackEvent("NotifyLiveLayoutChanged", JsonConvert.SerializeObject(obj));
        }

        #region 悬浮窗的回调

        /// <summary>
        /// 悬浮窗
        /// </summary>
        private IInteractionFloatingWindow _floatingWindow;

        /// <summary>
        /// Drag gestures reach this class only through the handlers attached here. Dragging is
        /// enabled by combining both service flags, the gradient follows the transformation state,
        /// and the microphone peak is mirrored to the floating window.
        /// </summary>
        protected void InitializeFloatingWindow(IInteractionFloatingWindow floatingWindow)
        {
            _floatingWindow = floatingWindow;
            _floatingWindow.TranslateTransformDelta += OnTranslateTransformDelta;
            _floatingWindow.TranslateTransformStart += OnTranslateTransformStart;
            _floatingWindow.TranslateTransformCompleted += OnTranslateTransformCompleted;
            _floatingWindow.TranslateTransformDoubleClick += OnTranslateTransformDoubleClick;
            _floatingWindow.BrowserJsMethodCallback += FloatingWindowOnBrowserJsMethodCallback;
            _floatingWindow.SetBinding(InteractionFloatingWindow.IsTranslateTransformEnabledProperty,
                new MultiBinding
                {
                    Mode = BindingMode.OneWay,
                    Bindings =
                    {
                        new Binding { Path = new PropertyPath(nameof(TransformationService.IsTransformationControlEnabled)), Source = TransformationService},
                        new Binding { Path = new PropertyPath(nameof(TransformationService.IsTransformationEnabled)), Source = TransformationService}
                    },
                    Converter = new MultiBooleanToBooleanConverter()
                });
            _floatingWindow.SetBinding(InteractionFloatingWindow.GradientVisibilityProperty, new Binding
            {
                Path = new PropertyPath(nameof(InteractionWindowState)),
                Converter = new TransformationStateToVisibilityConverter(),
                Source = this
            });
            _floatingWindow.SetBinding(InteractionFloatingWindow.MicrophonePeakProperty, new Binding
            {
                Path = new PropertyPath(nameof(MicrophonePeak)),
                Source = this
            });
        }

        /// <summary>
        /// Browser callbacks raised by the floating window are passed on as if this window raised
        /// them.
        /// </summary>
        private void FloatingWindowOnBrowserJsMethodCallback(object sender, Sytazo.EasiNote.Web.BrowserJsMethodCallbackEventArgs e)
        {
            RaiseBrowserJsMethodCallbackEvent(e.MethodName, e.MethodArgs);
        }

        private void UpdateFloatingWindowOpenState()
        {
            if (_floatingWindow is null)
            {
                return;
            }

            // The floating window stays closed while this window is hidden or being resized
            // natively.
            _floatingWindow.IsOpen = IsVisible && !IsUserResizing;
        }

        private void ForcedToHideFloatingWindow()
        {
            if (_floatingWindow is null)
            {
                return;
            }

            // Used at the start of a native resize, before IsUserResizing is set.
            _floatingWindow.IsOpen = false;
        }

        #endregion
    }
}
