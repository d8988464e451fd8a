/*
 * Adds a bindable checked flag to a WPF button. Nothing shown here sets it on click, so callers
 * set it and styles or triggers read it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Sytazo.Paint.Framework.Controls
{
    /// <summary>
    /// 画板上的按钮，带一个由使用者设定、供样式显示的选中状态
    /// </summary>
    public class InteractiveButton : Button
    {
        /// <summary>
        /// The default is false. It is registered as a dependency property so styles can bind to it
        /// and trigger on it.
        /// </summary>
        public static readonly DependencyProperty IsCheckedProperty =
            DependencyProperty.Register(nameof(IsChecked), typeof(bool), typeof(InteractiveButton), new PropertyMetadata(false));

        public bool IsChecked
        {
            get => (bool)GetValue(IsCheckedProperty);
            set => SetValue(IsCheckedProperty, value);
        }
    }
}
