/*
 * Turns WPF mouse and stylus events on one element into mode input events. Mouse input uses the
 * fixed id -1 and a single stylus point. Stylus input uses the device id and its packet points,
 * with the last point as the position. A down captures the device to the source and an up releases
 * it, so moves keep arriving outside the source's bounds. Positions are measured relative to the
 * container callback, which defaults to the source itself.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Sytazo.Windows.Input;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 画板自己的输入：鼠标、触摸和笔（触摸和笔按 WPF 的 Stylus 事件，每个触摸点有自己的 Id）
    /// </summary>
    internal sealed class PointerModeInputSource : IModeInputSource
    {
        /// <summary>
        /// Every mouse down, move and up shares this one id, since only the left button is tracked.
        /// </summary>
        private const int MouseId = -1;

        private UIElement? _eventSource;

        private Func<UIElement>? _container;

        public event ModeInputEventHandler? InputDown;

        public event ModeInputEventHandler? InputMove;

        public event ModeInputEventHandler? InputHover;

        public event ModeInputEventHandler? InputUp;

        public void Attach(UIElement eventSource, Func<UIElement>? gvisetContainer = null)
        {
            _eventSource = eventSource;
            // The callback is evaluated on each event, so the reference element can change after
            // Attach.
            _container = gvisetContainer ?? (() => eventSource);
            eventSource.MouseLeftButtonDown += OnMouseDown;
            eventSource.MouseMove += OnMouseMove;
            eventSource.MouseLeftButtonUp += OnMouseUp;
            eventSource.StylusDown += OnStylusDown;
            eventSource.StylusMove += OnStylusMove;
            eventSource.StylusUp += OnStylusUp;
        }

        /// <summary>
        /// Detach only unhooks the events. Calling it twice, or before Attach, does nothing because
        /// of the null check.
        /// </summary>
        public void Detach()
        {
            if (_eventSource == null) return;
            _eventSource.MouseLeftButtonDown -= OnMouseDown;
            _eventSource.MouseMove -= OnMouseMove;
            _eventSource.MouseLeftButtonUp -= OnMouseUp;
            _eventSource.StylusDown -= OnStylusDown;
            _eventSource.StylusMove -= OnStylusMove;
            _eventSource.StylusUp -= OnStylusUp;
            _eventSource = null;
        }

        private void OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            // 由触摸和笔转来的鼠标事件已经作为 Stylus 事件处理过
            if (e.StylusDevice != null) return;
            _eventSource!.CaptureMouse();
            RaiseMouse(InputDown, e);
        }

        private void OnMouseMove(object sender, MouseEventArgs e)
        {
            if (e.StylusDevice != null) return;
            // With the button up the move is reported as hover, so modes see InputMove only
            // between a down and an up.
            RaiseMouse(e.LeftButton == MouseButtonState.Pressed ? InputMove : InputHover, e);
        }

        private void OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            if (e.StylusDevice != null) return;
            _eventSource!.ReleaseMouseCapture();
            RaiseMouse(InputUp, e);
        }

        private void OnStylusDown(object sender, StylusDownEventArgs e)
        {
            e.StylusDevice.Capture(_eventSource);
            RaiseStylus(InputDown, e);
        }

        private void OnStylusMove(object sender, StylusEventArgs e)
        {
            // InAir is true for a pen hovering above the screen, and such moves become hover.
            RaiseStylus(e.InAir ? InputHover : InputMove, e);
        }

        private void OnStylusUp(object sender, StylusEventArgs e)
        {
            e.StylusDevice.Capture(null);
            RaiseStylus(InputUp, e);
        }

        private void RaiseMouse(ModeInputEventHandler? handler, MouseEventArgs e)
        {
            var position = e.GetPosition(_container!());
            Raise(handler, new DeviceInputEventArgs(MouseId, position, DeviceType.Mouse, DeviceButton.Left,
                new[] { new StylusPoint(position.X, position.Y) }, e));
        }

        private void RaiseStylus(ModeInputEventHandler? handler, StylusEventArgs e)
        {
            // One stylus event can carry several packets and all of them are forwarded. For
            // example, a move with three packets gives a three-point collection whose position is
            // the third point.
            var points = e.GetStylusPoints(_container!());
            var position = (Point)points.Last();
            // A device with no tablet is treated as a pen.
            var type = e.StylusDevice.TabletDevice?.Type == TabletDeviceType.Touch ? DeviceType.Touch : DeviceType.Pen;
            Raise(handler, new DeviceInputEventArgs(e.StylusDevice.Id, position, type, DeviceButton.Left, points, e));
        }

        private void Raise(ModeInputEventHandler? handler, DeviceInputEventArgs deviceInput)
        {
            handler?.Invoke(this, ModeInputEventArgs.FromDeviceInput(deviceInput));
        }
    }
}
