/*
 * Maps an InteractionWindowState to Visibility for a one-way binding.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Calnelio.Live.Api;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 浮窗的渐变层只在窗口处于连麦布局（Closed）时显示，放大或最大化后隐藏
    /// </summary>
    internal class TransformationStateToVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The constant pattern matches only a boxed Closed; any other state, null or a value
            // of another type gives Collapsed, so the layer also takes no space.
            return value is InteractionWindowState.Closed ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
