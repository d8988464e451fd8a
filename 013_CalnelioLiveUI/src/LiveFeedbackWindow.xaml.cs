/*
 * Hosts the feedback panel in a window with enter and exit storyboards, and lets the user drag the
 * panel (Fore) within RootGrid through a TranslateTransform. A left-button press records the
 * current transform offset and pointer position and captures the mouse. Each move then computes
 * the displacement from that start, clamps it so Fore stays inside RootGrid, and applies it to the
 * recorded offset, until the button is released. Both the panel's completed and close events call
 * Close, which runs Window_Closing to start the exit animation and reactivate the owner.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Calnelio.Live.UI
{
    public partial class LiveFeedbackWindow
    {
        #region 私有属性

        /// <summary>
        /// The pointer position in window coordinates when the current drag began.
        /// </summary>
        private Point _lastPoint;

        /// <summary>
        /// The transform offset when the drag began. Moves are applied relative to this value
        /// rather than added up event by event.
        /// </summary>
        private Point _lastTransformOffset;

        private bool _isMouseLeftButtonDown;

        /// <summary>
        /// 加载动画
        /// </summary>
        private Storyboard LoadStoryboard => (Storyboard)Resources["LoadStoryboard"];

        /// <summary>
        /// 卸载动画
        /// </summary>
        private Storyboard UnloadStoryboard => (Storyboard)Resources["UnloadStoryboard"];

        #endregion

        #region 构造函数

        public LiveFeedbackWindow()
        {
            InitializeComponent();
            Closing += Window_Closing;
            IsVisibleChanged += Window_IsVisibleChanged;
        }

        #endregion

        #region Event Handlers

        private void OnLoaded(object sender,
            RoutedEventArgs e)
        {
            // Clearing the translation makes the panel start at its layout position.
            TranslateTransform.X = 0;
            TranslateTransform.Y = 0;
        }

        private void Window_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Activation returns to the owner window whenever this window is shown or hidden.
            Owner?.Activate();
        }

        private void Window_Closing(object? sender, CancelEventArgs e)
        {
            UnloadStoryboard.Begin();
            Owner?.Activate();
        }

        private void CloseFeedback(object? sender, EventArgs e)
        {
            Close();
        }

        private void FeedBackCompleted(object? sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Mouse Event

        private void Fore_OnLoaded(object sender, RoutedEventArgs e)
        {
            //载入动画时显示，并且播放画面入场动画
            Fore.Visibility = Visibility.Visible;
            // Fore is revealed when it loads, and then the entrance animation plays.
            LoadStoryboard.Begin();
        }

        private void Fore_OnMouseMove(object? sender, MouseEventArgs? e)
        {
            if (!_isMouseLeftButtonDown)
            {
                return;
            }

            // The displacement is measured from the drag's starting point, not from the previous
            // move event.
            var position = e!.GetPosition(this);
            var offsetX = position.X - _lastPoint.X;
            var offsetY = position.Y - _lastPoint.Y;

            MoveWindow(offsetX, offsetY);
        }

        private void MoveWindow(double offsetX, double offsetY)
        {
            CorrectMargin(ref offsetX, ref offsetY);
            TranslateTransform.X = _lastTransformOffset.X + offsetX;
            TranslateTransform.Y = _lastTransformOffset.Y + offsetY;
        }

        /// <summary>
        /// Clamps a proposed drag so Fore stays inside RootGrid. GetOffset gives Fore's layout
        /// position, and the recorded transform offset is added to that. For example, a layout X of
        /// 100 and a recorded X of 50 give 150. With Fore 300 wide, RootGrid 800 wide and a drag of
        /// +500, the right edge would reach 950, so offsetX becomes 800 − 150 − 300 = 350. The
        /// right and bottom checks come last, so they win if Fore is larger than RootGrid.
        /// </summary>
        private void CorrectMargin(ref double offsetX, ref double offsetY)
        {
            var offset = System.Windows.Media.VisualTreeHelper.GetOffset(Fore);
            offset.X += _lastTransformOffset.X;
            offset.Y += _lastTransformOffset.Y;

            if (offset.X + offsetX < 0)
            {
                offsetX = -offset.X;
            }

            if (offset.Y + offsetY < 0)
            {
                offsetY = -offset.Y;
            }

            if (offset.X + Fore.ActualWidth + offsetX > RootGrid.ActualWidth)
            {
                offsetX = RootGrid.ActualWidth - offset.X - Fore.ActualWidth;
            }

            if (offset.Y + Fore.ActualHeight + offsetY > RootGrid.ActualHeight)
            {
                offsetY = RootGrid.ActualHeight - offset.Y - Fore.ActualHeight;
            }
        }

        private void Fore_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            _lastTransformOffset = new Point(TranslateTransform.X, TranslateTransform.Y);
            _lastPoint = e.GetPosition(this);
            _isMouseLeftButtonDown = true;
            // Capturing the mouse keeps move and button-up events arriving when the pointer leaves
            // Fore during a fast drag.
            Fore.CaptureMouse();
        }

        private void Fore_OnMouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            _isMouseLeftButtonDown = false;
            // Clearing the flag first makes any later move event exit early.
            Fore.ReleaseMouseCapture();
        }

        #endregion
    }
}
