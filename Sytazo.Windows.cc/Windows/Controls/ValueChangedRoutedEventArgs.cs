using System.Windows;

namespace Sytazo.Windows.Controls
{
    /// <summary>
    /// 值改变的路由事件参数
    /// </summary>
    public class ValueChangedRoutedEventArgs<T> : RoutedEventArgs
    {
        public ValueChangedRoutedEventArgs(T oldValue, T newValue)
        {
            OldValue = oldValue;
            NewValue = newValue;
        }

        public T OldValue { get; }

        public T NewValue { get; }
    }
}
