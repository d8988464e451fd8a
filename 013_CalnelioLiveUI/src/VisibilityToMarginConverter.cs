using System;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;

namespace Calnelio.Live.UI
{
    /// <summary>
    /// Picks one of two margins from a two-element array passed as the converter parameter,
    /// according to the bound Visibility.
    /// </summary>
    internal class VisibilityToMarginConverter : IValueConverter
    {

        /// <summary>
        /// 实现IValueConverter
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any other value or parameter, or an array not exactly two long, yields a zero
            // Thickness instead of throwing.
            if (!(value is Visibility visibility) || !(parameter is Array array) || array.Length != 2) return new
                Thickness(0);

            // Index 0 is used for Visible; Hidden and Collapsed both take index 1.
            return array.GetValue(visibility == Visibility.Visible ? 0 : 1);
        }


        /// <summary>
        /// 实现IValueConverter
        /// </summary>
        /// <param name="value"></param>
        /// <param name="targetType"></param>
        /// <param name="parameter"></param>
        /// <param name="culture"></param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only; binding back is unsupported.
            throw new NotSupportedException();
        }
    }
}
