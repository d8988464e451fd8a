/*
 * Wraps a center Thumb as a move handle. Drag start and drag completion are forwarded straight
 * from the thumb, and each drag delta is re-raised with this control as sender, but only when it
 * is large enough. A double-click event is raised from a mouse double-click or from a stylus
 * double tap on the thumb.
 */
using System;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Threading;
using Sytazo.EasiNote.Utils;
using Sytazo.Paint;
using Sytazo.Paint.Framework;
using Sytazo.Windows.Controls.TimerUtility;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// TranslateTransformControl.xaml 的交互逻辑
    /// </summary>
    public partial class TranslateTransformControl
    {
        public TranslateTransformControl()
        {
            InitializeComponent();
            MouseDoubleClick += OnMouseDoubleClick;
        }

        /// <summary>
        /// Handlers are attached directly to CenterThumb, so they receive the thumb as sender,
        /// unlike TranslateTransformDelta.
        /// </summary>
        public event DragStartedEventHandler TranslateTransformStart
        {
            add => CenterThumb.DragStarted += value;
            remove => CenterThumb.DragStarted -= value;
        }

        public event EventHandler<DragDeltaEventArgs> TranslateTransformDelta;
        public event DragCompletedEventHandler TranslateTransformCompleted
        {
            add => CenterThumb.DragCompleted += value;
            remove => CenterThumb.DragCompleted -= value;
        }

        public event EventHandler TranslateTransformDoubleClick;

        /// <summary>
        /// A delta is forwarded only when the horizontal or the vertical change reaches this
        /// size.
        /// </summary>
        private const double MinChange = 0.1;

        private void Thumb_OnDragDelta(object sender, DragDeltaEventArgs e)
        {
            // Deltas that bubble up from any element other than a Thumb are ignored.
            if (!(e.OriginalSource is Thumb))
            {
                return;
            }
            var x = e.HorizontalChange;
            var y = e.VerticalChange;

            // A delta is dropped only when both changes are below MinChange. For example, (0.05,
            // 0.3) is still forwarded with both values.
            if (Math.Abs(x) < MinChange && Math.Abs(y) < MinChange)
            {
                return;
            }
            
            TranslateTransformDelta?.Invoke(this, new DragDeltaEventArgs(x, y));
        }

        private void CenterThumb_OnMouseEnter(object sender, MouseEventArgs e)
        {
            // SetCurrentValue changes the cursor without replacing a binding or style value set on
            // CursorProperty.
            this.CenterThumb.SetCurrentValue(CursorProperty, CustomCursors.GetCursor(CursorStyle.Move));
        }
        
        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.TranslateTransformDoubleClick?.Invoke(this, EventArgs.Empty);
        }

        private void CenterThumb_OnStylusDown(object sender, StylusDownEventArgs e)
        {
            //触控屏双击事件
            if (DoubleClickChecker.IsDoubleClick(e.GetPosition(this), 20))
            {
                this.TranslateTransformDoubleClick?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
