/*
 * Holds the board's core state: the current page, which is shown as Content, the mode, and the
 * shared undo/redo stack. Both setters ignore setting the same instance again and report each real
 * change. The page change goes through a plain CLR event; the mode change goes through a bubbling
 * routed event.
 */
using System.Windows;
using System.Windows.Controls;
using Sytazo.Documents;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 画板：显示当前页面，带撤销重做栈和模式
    /// </summary>
    public partial class Board : ContentControl
    {
        /// <summary>
        /// <see cref="Mode"/> 改变的路由事件
        /// </summary>
        public static readonly RoutedEvent ModeChangedEvent = EventManager.RegisterRoutedEvent(
            "ModeChanged", RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Mode>), typeof(Board));

        /// <summary>
        /// The setter also copies it into Content, so change it only through CurrentSlide.
        /// </summary>
        private Slide? _currentSlide;

        private Mode? _mode;

        /// <summary>
        /// 当前页面改变，新页面此时还未加载
        /// </summary>
        public event RoutedPropertyChangedEventHandler<Slide>? CurrentSlideChanged;

        /// <summary>
        /// 画板上各页面共用的撤销重做栈
        /// </summary>
        public IUndoRedoProvider UndoRedoProvider { get; set; } = new UndoRedoProvider();

        /// <summary>
        /// 当前显示的页面
        /// </summary>
        public Slide? CurrentSlide
        {
            get => _currentSlide;
            set
            {
                // Compares references, so setting the same page again raises nothing.
                if (ReferenceEquals(_currentSlide, value)) return;
                var oldSlide = _currentSlide;
                _currentSlide = value;
                // Content is set before the event, so handlers already see the new page as the
                // board's content.
                Content = value;
                // The old or the new value can be null, for example when ClearSlides clears the
                // page.
                CurrentSlideChanged?.Invoke(this, new RoutedPropertyChangedEventArgs<Slide>(oldSlide!, value!));
            }
        }

        /// <summary>
        /// 当前模式，改变时引发 <see cref="ModeChangedEvent"/>
        /// </summary>
        public Mode? Mode
        {
            get => _mode;
            set
            {
                if (ReferenceEquals(_mode, value)) return;
                var oldMode = _mode;
                _mode = value;
                // Raised on the board and bubbles to its ancestors. BoardController listens here
                // to switch off the old mode.
                RaiseEvent(new RoutedPropertyChangedEventArgs<Mode>(oldMode!, value!, ModeChangedEvent));
            }
        }
    }
}
