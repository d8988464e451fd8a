using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace Sytazo.Windows.Input
{
    /// <summary>
    /// 一个输入点（鼠标、触摸点或笔）的一次输入：它的 Id、位置和采集到的点
    /// </summary>
    public class DeviceInputEventArgs : EventArgs
    {
        public DeviceInputEventArgs(int id, Point position, DeviceType deviceType, DeviceButton button,
            IEnumerable<StylusPoint> stylusPoints, InputEventArgs? originEventArgs)
        {
            Id = id;
            Position = position;
            DeviceType = deviceType;
            Button = button;
            StylusPoints = new StylusPointCollection(stylusPoints.ToList());
            OriginEventArgs = originEventArgs;
        }

        /// <summary>
        /// 输入点的 Id，同一次按下到抬起不变
        /// </summary>
        public int Id { get; }

        public Point Position { get; }

        public DeviceType DeviceType { get; }

        public DeviceButton Button { get; }

        /// <summary>
        /// 这次输入采集到的点，至少一个
        /// </summary>
        public StylusPointCollection StylusPoints { get; }

        /// <summary>
        /// 来自 WPF 输入时是原始的事件参数，否则为 null
        /// </summary>
        public InputEventArgs? OriginEventArgs { get; }
    }

    /// <summary>
    /// 输入设备
    /// </summary>
    public enum DeviceType
    {
        Mouse,
        Touch,
        Pen,
    }

    /// <summary>
    /// 按下的按键
    /// </summary>
    public enum DeviceButton
    {
        Left,
        Right,
    }
}
