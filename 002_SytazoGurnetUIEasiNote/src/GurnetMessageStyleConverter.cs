/*
 * Picks either a normal-mode value or a large-mode value in a multi-binding, based on the window
 * mode in slot 0.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 信息样式转换器。
/// </summary>
internal class GurnetMessageStyleConverter : IMultiValueConverter
{
    public object? Convert(object?[]? values, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        // Exactly three values are expected: the mode, then the normal value, then the large
        // value.
        if (values is not { Length: 3 })
        {
            return null;
        }
        try
        {
            if (values[0] is not GurnetMessageWindowMode windowMode) return null;
            // A mode value other than Normal or Large falls back to the normal entry. A slot 0
            // that is not a window mode at all returns null.
            return windowMode switch
            {
                GurnetMessageWindowMode.Normal => values[1],
                GurnetMessageWindowMode.Large => values[2],
                _ => values[1]
            };
        }
        catch (Exception)
        {
            return null;
        }
    }

    public object?[] ConvertBack(object? value, Type[] targetTypes, object? parameter,
        System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
