/*
 * Wraps one device input in the form that board modes consume, and declares the input-source and
 * hit-test contracts. An IModeInputSource raises down, move, hover and up events whose arguments
 * are built by FromDeviceInput. Id, position and stylus points are read straight from the wrapped
 * DeviceInputEventArgs. GetSlide prefers the slide of an attached HitTestProvider and otherwise
 * falls back to the board's current slide.
 */
using System;
using System.Windows;
using System.Windows.Input;
using Sytazo.Windows.Input;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 交给画板模式的一次输入。位置是页面上的坐标
    /// </summary>
    public class ModeInputEventArgs : EventArgs
    {
        /// <summary>
        /// Instances are created only through FromDeviceInput. HitTestProvider starts as null, so
        /// GetSlide uses the board's current slide until a provider is set.
        /// </summary>
        private ModeInputEventArgs(DeviceInputEventArgs deviceInput)
        {
            DeviceInput = deviceInput;
        }

        public static ModeInputEventArgs FromDeviceInput(DeviceInputEventArgs deviceInput) => new ModeInputEventArgs(deviceInput);

        public DeviceInputEventArgs DeviceInput { get; }

        /// <summary>
        /// 输入点的 Id，同一次按下到抬起不变
        /// </summary>
        public int Id => DeviceInput.Id;

        public Point Position => DeviceInput.Position;

        /// <summary>
        /// 回答输入落在哪个页面、哪个元素上；为 null 时是画板的当前页面
        /// </summary>
        public IModeHitTestProvider? HitTestProvider { get; set; }

        public StylusPointCollection GetStylusPoints() => DeviceInput.StylusPoints;

        /// <summary>
        /// 输入所在的页面
        /// </summary>
        public Slide? GetSlide(Board board) => HitTestProvider?.Slide ?? board.CurrentSlide;
    }

    public delegate void ModeInputEventHandler(object sender, ModeInputEventArgs e);

    /// <summary>
    /// 画板的输入源：产生按下、移动、抬起，由 <see cref="BoardController"/> 交给滤镜和当前模式
    /// </summary>
    public interface IModeInputSource
    {
        /// <summary>
        /// 开始从 <paramref name="eventSource"/> 接收输入；<paramref name="gvisetContainer"/> 给出输入坐标所参照的元素
        /// </summary>
        void Attach(UIElement eventSource, Func<UIElement>? gvisetContainer = null);

        void Detach();

        event ModeInputEventHandler InputDown;

        event ModeInputEventHandler InputMove;

        /// <summary>
        /// Used for movement without a pressed contact, such as a mouse moving with the left button
        /// up or a pen held in the air.
        /// </summary>
        event ModeInputEventHandler InputHover;

        event ModeInputEventHandler InputUp;
    }

    /// <summary>
    /// 回答输入落在哪个页面和元素上
    /// </summary>
    public interface IModeHitTestProvider
    {
        Slide Slide { get; }

        Element? Element { get; }
    }
}
