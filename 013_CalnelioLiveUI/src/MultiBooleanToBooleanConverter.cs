/*
 * Combines the values of a MultiBinding with logical AND. Only a boxed true counts, so null, unset
 * or non-boolean values give false and an empty array gives true; conversion back is not
 * supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// 所有绑定值都为 true 时为 true
    /// </summary>
    internal class MultiBooleanToBooleanConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            return values.All(x => x is true);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
