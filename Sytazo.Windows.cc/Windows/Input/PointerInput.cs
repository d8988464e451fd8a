using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;

namespace Sytazo.Windows.Input
{
    /// <summary>
    /// 把元素上的鼠标、笔和触摸按下合为一个指针按下事件，每次按下只报告一次；处理函数可以再移除
    /// </summary>
    public class PointerInput<T> where T : UIElement
    {
        private readonly T _element;

        private readonly Dictionary<EventHandler<DeviceEventArgs>, (Delegate Mouse, Delegate Touch)> _pointerDownHandlers =
            new Dictionary<EventHandler<DeviceEventArgs>, (Delegate Mouse, Delegate Touch)>();

        public PointerInput(T element)
        {
            _element = element ?? throw new ArgumentNullException(nameof(element));
        }

        public void AddPointerDownHandler(EventHandler<DeviceEventArgs> handler)
        {
            if (handler == null) throw new ArgumentNullException(nameof(handler));
            if (_pointerDownHandlers.ContainsKey(handler)) return;
            var mouse = new MouseButtonEventHandler((_, e) =>
            {
                // Touch is reported by the touch event; the mouse event promoted from it is skipped.
                if (e.StylusDevice?.TabletDevice?.Type == TabletDeviceType.Touch) return;
                handler(_element, new DeviceEventArgs(e));
            });
            var touch = new EventHandler<TouchEventArgs>((_, e) => handler(_element, new DeviceEventArgs(e)));
            _element.AddHandler(UIElement.MouseDownEvent, mouse);
            _element.AddHandler(UIElement.TouchDownEvent, touch);
            _pointerDownHandlers[handler] = (mouse, touch);
        }

        public void RemovePointerDownHandler(EventHandler<DeviceEventArgs> handler)
        {
            if (handler == null || !_pointerDownHandlers.Remove(handler, out var handlers)) return;
            _element.RemoveHandler(UIElement.MouseDownEvent, handlers.Mouse);
            _element.RemoveHandler(UIElement.TouchDownEvent, handlers.Touch);
        }
    }
}
