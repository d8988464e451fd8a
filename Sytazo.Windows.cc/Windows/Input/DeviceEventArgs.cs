using System;
using System.Windows.Input;

namespace Sytazo.Windows.Input
{
    /// <summary>
    /// 统一鼠标、触摸和笔的输入事件参数
    /// </summary>
    public class DeviceEventArgs : EventArgs
    {
        public DeviceEventArgs(InputEventArgs originEventArgs)
        {
            OriginEventArgs = originEventArgs ?? throw new ArgumentNullException(nameof(originEventArgs));
            VirtualType = GetVirtualType(originEventArgs);
        }

        /// <summary>
        /// 设备种类
        /// </summary>
        public VirtualDeviceType VirtualType { get; }

        /// <summary>
        /// 原始的 WPF 输入事件参数
        /// </summary>
        public InputEventArgs OriginEventArgs { get; }

        /// <summary>
        /// 触摸屏上的输入是触摸，其它数位板上的是笔，没有数位板的是鼠标
        /// </summary>
        internal static VirtualDeviceType GetVirtualType(InputEventArgs e)
        {
            var stylusDevice = e switch
            {
                TouchEventArgs => null,
                StylusEventArgs stylusEventArgs => stylusEventArgs.StylusDevice,
                MouseEventArgs mouseEventArgs => mouseEventArgs.StylusDevice,
                _ => null,
            };
            if (e is TouchEventArgs || stylusDevice?.TabletDevice?.Type == TabletDeviceType.Touch) return VirtualDeviceType.Touch;
            return stylusDevice == null ? VirtualDeviceType.Mouse : VirtualDeviceType.Pen;
        }
    }

    /// <summary>
    /// 拖动事件参数
    /// </summary>
    public class DeviceInputDragEventArgs : DeviceEventArgs
    {
        public DeviceInputDragEventArgs(InputEventArgs originEventArgs, System.Windows.Vector offsetToLast) : base(originEventArgs)
        {
            OffsetToLast = offsetToLast;
        }

        /// <summary>
        /// 相对上一次拖动事件的位移
        /// </summary>
        public System.Windows.Vector OffsetToLast { get; }
    }
}
