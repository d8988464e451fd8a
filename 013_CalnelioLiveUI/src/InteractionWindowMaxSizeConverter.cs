/*
 * Returns values[1] as the maximum only when exactly two values arrive, the first is false and the
 * second is a double. So [false, 800] gives 800, while [true, 800] or a missing value gives
 * infinity, meaning no limit. It converts one way only.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 互动窗口的最大宽高：副屏上的窗口不受限，其余为变换区域的大小
    /// </summary>
    internal class InteractionWindowMaxSizeConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values.Length == 2 && values[0] is false && values[1] is double max)
            {
                return max;
            }

            return double.PositiveInfinity;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
