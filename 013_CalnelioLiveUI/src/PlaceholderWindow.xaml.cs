/*
 * Keeps a placeholder window at the default slot of its InteractionTransformWindow: whenever the
 * placeholder moves, its bounds are reset to the rect TransformationService computes for that
 * window's OrderNumber.
 */
using System;
using System.Windows;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// PlaceholderWindow.xaml 的交互逻辑
    /// </summary>
    public partial class PlaceholderWindow
    {
        private readonly InteractionTransformWindow _interactiveWindow;

        public PlaceholderWindow(InteractionTransformWindow interactiveWindow)
        {
            InitializeComponent();
            LocationChanged += OnLocationChanged;
            _interactiveWindow = interactiveWindow;
            Closed += (_, _) =>
            {
                IsClosed = true;
            };
        }

        public bool IsClosed { get; private set; }

        private void OnLocationChanged(object sender, EventArgs e)
        {
            // With no interaction window there is no slot to compute, so the move is kept.
            if (_interactiveWindow is not {} window)
            {
                return;
            }
            // The rect depends only on the interaction window's position and OrderNumber, not on
            // where this placeholder was moved, so every move snaps back to the same slot.
            var rect = _interactiveWindow.TransformationService.GetOriginalWindowPosition(window, window.OrderNumber);
            UpdateLocation(rect);
        }

        public void UpdateLocation(Rect rect)
        {
            Top = rect.Top;
            Left = rect.Left;
            Height = rect.Height;
            Width = rect.Width;
        }
    }
}
