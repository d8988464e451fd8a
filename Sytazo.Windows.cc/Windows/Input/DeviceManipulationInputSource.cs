using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Sytazo.Windows.Input
{
    /// <summary>
    /// 带设备种类的 WPF 操作（Manipulation）事件
    /// </summary>
    public class DeviceManipulationInputSource
    {
        public DeviceManipulationInputSource(UIElement element)
        {
            if (element == null) throw new ArgumentNullException(nameof(element));
            element.ManipulationStarting += (_, e) =>
                ManipulationStarting?.Invoke(element, new DeviceManipulationStartingEventArgs(GetVirtualType(e.Manipulators), e));
            element.ManipulationDelta += (_, e) =>
                ManipulationDelta?.Invoke(element, new DeviceManipulationDeltaEventArgs(GetVirtualType(e.Manipulators), e));
            element.ManipulationCompleted += (_, e) =>
                ManipulationCompleted?.Invoke(element, new DeviceManipulationCompletedEventArgs(GetVirtualType(e.Manipulators), e));
        }

        public event EventHandler<DeviceManipulationStartingEventArgs> ManipulationStarting;

        public event EventHandler<DeviceManipulationDeltaEventArgs> ManipulationDelta;

        public event EventHandler<DeviceManipulationCompletedEventArgs> ManipulationCompleted;

        private static VirtualDeviceType GetVirtualType(IEnumerable<IManipulator> manipulators)
        {
            if (!manipulators.OfType<TouchDevice>().Any()) return VirtualDeviceType.Mouse;
            return Stylus.CurrentStylusDevice?.TabletDevice?.Type == TabletDeviceType.Stylus
                ? VirtualDeviceType.Pen
                : VirtualDeviceType.Touch;
        }
    }

    /// <summary>
    /// 带设备种类的操作事件参数
    /// </summary>
    public class DeviceManipulationEventArgs<T> : EventArgs where T : InputEventArgs
    {
        public DeviceManipulationEventArgs(VirtualDeviceType virtualType, T originEventArgs)
        {
            VirtualType = virtualType;
            OriginEventArgs = originEventArgs;
        }

        public VirtualDeviceType VirtualType { get; }

        public T OriginEventArgs { get; }
    }

    public class DeviceManipulationStartingEventArgs : DeviceManipulationEventArgs<ManipulationStartingEventArgs>
    {
        public DeviceManipulationStartingEventArgs(VirtualDeviceType virtualType, ManipulationStartingEventArgs originEventArgs)
            : base(virtualType, originEventArgs)
        {
        }
    }

    public class DeviceManipulationDeltaEventArgs : DeviceManipulationEventArgs<ManipulationDeltaEventArgs>
    {
        public DeviceManipulationDeltaEventArgs(VirtualDeviceType virtualType, ManipulationDeltaEventArgs originEventArgs)
            : base(virtualType, originEventArgs)
        {
        }
    }

    public class DeviceManipulationCompletedEventArgs : DeviceManipulationEventArgs<ManipulationCompletedEventArgs>
    {
        public DeviceManipulationCompletedEventArgs(VirtualDeviceType virtualType, ManipulationCompletedEventArgs originEventArgs)
            : base(virtualType, originEventArgs)
        {
        }
    }
}
