/*
 * CrossCake is a 14-pixel round marker that starts hidden. SwitchState paints it with the normal
 * or active brush and raises a bubbling routed event.
 */
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Windows.FuncDraw
{
    public class CrossCake : AttachThumbBase
    {
        private const double DefaultSize = 14;

        public static readonly RoutedEvent OnCrossCakeStateChangedEvent = EventManager.RegisterRoutedEvent(
            "OnCrossCakeStateChangedEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(CrossCake));

        /// <summary>
        /// Public field. SwitchState sets it together with the brush, so writing it directly leaves
        /// the brush unchanged.
        /// </summary>
        public bool IsActive;

        private Brush _nowBrush = FuncContext.CrossCakeNormalBrush;

        public CrossCake() : base(DefaultSize, DefaultSize)
        {
            DefaultStyleKey = typeof(CrossCake);
            // Starts collapsed; the canvas shows it only when a visibility pass finds it inside
            // the board.
            Visibility = Visibility.Collapsed;
        }

        public event RoutedEventHandler OnCrossCakeStateChanged
        {
            add => AddHandler(OnCrossCakeStateChangedEvent, value);
            remove => RemoveHandler(OnCrossCakeStateChangedEvent, value);
        }

        public void SwitchState(bool isActive)
        {
            IsActive = isActive;
            _nowBrush = isActive ? FuncContext.CrossCakeActiveBrush : FuncContext.CrossCakeNormalBrush;
            InvalidateVisual();
            // The event is raised after IsActive changes, so handlers see the new state.
            RaiseEvent(new RoutedEventArgs(OnCrossCakeStateChangedEvent));
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // A radius of 7 is half the 14-pixel size, so the circle, centred at (7,7), fills the
            // thumb's box and matches the centre that Position sets.
            var radius = 7.0;
            drawingContext.DrawEllipse(_nowBrush, null, new Point(radius, radius), radius, radius);
        }

        public override string ToString()
        {
            return GetType() + "  " + Position;
        }
    }
}
