/*
 * Chooses a window's ResizeMode from a three-value MultiBinding: two boolean flags followed by an
 * InteractionWindowState.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using Calnelio.Live.Api;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 变换控制可用、变换功能开启且窗口已移出连麦布局（非 Closed）时可调整大小
    /// </summary>
    internal class ScaleEnabledToResizeModeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Any other count or type gives NoResize; for example [true, true, Closed] gives
            // NoResize, while two trues with any other state give CanResize.
            var canResize = values.Length == 3 && values[0] is true && values[1] is true
                            && values[2] is InteractionWindowState state && state != InteractionWindowState.Closed;
            return canResize ? ResizeMode.CanResize : ResizeMode.NoResize;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
