using System;
using System.Windows;
using System.Windows.Input;

namespace Sytazo.Windows.Input
{
    /// <summary>
    /// 按设备区分的数值，依次为鼠标、触摸、笔
    /// </summary>
    public class DeviceInputDoubleDifferentialValue
    {
        public DeviceInputDoubleDifferentialValue(double mouse, double touch, double pen)
        {
            Mouse = mouse;
            Touch = touch;
            Pen = pen;
        }

        public double Mouse { get; }

        public double Touch { get; }

        public double Pen { get; }

        public double GetValue(VirtualDeviceType virtualType) => virtualType switch
        {
            VirtualDeviceType.Touch => Touch,
            VirtualDeviceType.Pen => Pen,
            _ => Mouse,
        };
    }

    /// <summary>
    /// 元素上的拖动：按下后移动超过该设备的阈值开始拖动，之后每次移动报告相对上一次的位移，抬起时结束。
    /// 同一时间只跟踪一个设备
    /// </summary>
    public class DeviceInputDragTapSource
    {
        private readonly UIElement _element;
        private readonly DeviceInputDoubleDifferentialValue _dragThreshold;
        private readonly bool _handleOrignalArgs;
        private EventHandler<DeviceInputDragEventArgs> _dragStarted;
        private EventHandler<DeviceInputDragEventArgs> _dragDelta;
        private EventHandler<DeviceInputDragEventArgs> _dragCompleted;
        private InputDevice _device;
        private VirtualDeviceType _virtualType;
        private Point _downPoint;
        private Point _lastPoint;
        private bool _isDragging;

        public DeviceInputDragTapSource(UIElement element, DeviceInputDoubleDifferentialValue dragThreshold, bool handleOrignalArgs)
        {
            _element = element ?? throw new ArgumentNullException(nameof(element));
            _dragThreshold = dragThreshold ?? throw new ArgumentNullException(nameof(dragThreshold));
            _handleOrignalArgs = handleOrignalArgs;
        }

        /// <summary>
        /// 订阅拖动开始、拖动中和拖动结束
        /// </summary>
        public void Attach(EventHandler<DeviceInputDragEventArgs> dragStarted,
            EventHandler<DeviceInputDragEventArgs> dragDelta,
            EventHandler<DeviceInputDragEventArgs> dragCompleted)
        {
            if (_dragStarted == null && _dragDelta == null && _dragCompleted == null)
            {
                // Stylus events carry both pen and touch; mouse events promoted from them are skipped.
                _element.MouseLeftButtonDown += (_, e) => { if (e.StylusDevice == null) Down(e, e.MouseDevice, e.GetPosition(_element)); };
                _element.MouseMove += (_, e) => { if (e.StylusDevice == null) Move(e, e.MouseDevice, e.GetPosition(_element)); };
                _element.MouseLeftButtonUp += (_, e) => { if (e.StylusDevice == null) Up(e, e.MouseDevice, e.GetPosition(_element)); };
                _element.StylusDown += (_, e) => Down(e, e.StylusDevice, e.GetPosition(_element));
                _element.StylusMove += (_, e) => Move(e, e.StylusDevice, e.GetPosition(_element));
                _element.StylusUp += (_, e) => Up(e, e.StylusDevice, e.GetPosition(_element));
            }

            _dragStarted += dragStarted;
            _dragDelta += dragDelta;
            _dragCompleted += dragCompleted;
        }

        private void Down(InputEventArgs e, InputDevice device, Point point)
        {
            if (_device != null) return;
            _device = device;
            _virtualType = DeviceEventArgs.GetVirtualType(e);
            _downPoint = _lastPoint = point;
            _isDragging = false;
            if (device is StylusDevice stylusDevice) stylusDevice.Capture(_element);
            else _element.CaptureMouse();
            Handle(e);
        }

        private void Move(InputEventArgs e, InputDevice device, Point point)
        {
            if (device != _device) return;
            if (!_isDragging)
            {
                if ((point - _downPoint).Length < _dragThreshold.GetValue(_virtualType)) return;
                _isDragging = true;
                _dragStarted?.Invoke(_element, new DeviceInputDragEventArgs(e, new Vector()));
            }

            var offset = point - _lastPoint;
            _lastPoint = point;
            _dragDelta?.Invoke(_element, new DeviceInputDragEventArgs(e, offset));
            Handle(e);
        }

        private void Up(InputEventArgs e, InputDevice device, Point point)
        {
            if (device != _device) return;
            _device = null;
            if (device is StylusDevice) _element.ReleaseStylusCapture();
            else _element.ReleaseMouseCapture();
            if (_isDragging)
            {
                _isDragging = false;
                _dragCompleted?.Invoke(_element, new DeviceInputDragEventArgs(e, point - _lastPoint));
            }

            Handle(e);
        }

        private void Handle(InputEventArgs e)
        {
            if (_handleOrignalArgs) e.Handled = true;
        }
    }
}
