using System;
using System.Windows;
using System.Windows.Input;

namespace Sytazo.Windows.Input
{
    /// <summary>
    /// 把元素上的鼠标、笔和触摸按下合为一个指针按下事件，每次按下只报告一次
    /// </summary>
    public class PointerInput3<T> where T : UIElement
    {
        private readonly T _element;

        public PointerInput3(T element)
        {
            _element = element ?? throw new ArgumentNullException(nameof(element));
        }

        /// <summary>
        /// 是否把原始事件标记为已处理
        /// </summary>
        public bool HandleOrignalArgs { get; set; }

        public void AddPointerDownHandler(EventHandler<DeviceEventArgs> handler) =>
            AddHandler(UIElement.MouseDownEvent, UIElement.TouchDownEvent, handler);

        public void AddPreviewPointerDownHandler(EventHandler<DeviceEventArgs> handler) =>
            AddHandler(UIElement.PreviewMouseDownEvent, UIElement.PreviewTouchDownEvent, handler);

        private void AddHandler(RoutedEvent mouseEvent, RoutedEvent touchEvent, EventHandler<DeviceEventArgs> handler)
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            _element.AddHandler(mouseEvent, new MouseButtonEventHandler((_, e) =>
            {
                // Touch is reported by the touch event; the mouse event promoted from it is skipped.
                if (e.StylusDevice?.TabletDevice?.Type == TabletDeviceType.Touch) return;
                Raise(handler, e);
            }));
            _element.AddHandler(touchEvent, new EventHandler<TouchEventArgs>((_, e) => Raise(handler, e)));
        }

        private void Raise(EventHandler<DeviceEventArgs> handler, InputEventArgs e)
        {
            handler(_element, new DeviceEventArgs(e));
            if (HandleOrignalArgs) e.Handled = true;
        }
    }
}
