/*
 * Chooses the icon value for a message in a multi-binding from the icon kind and the window mode.
 * Slot 0 is the icon and slot 1 the mode, followed by four normal/large pairs for Normal, Success,
 * Warning and Error.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 信息图标转换器。
/// </summary>
internal class GurnetMessageIconConverter : IMultiValueConverter
{
    public object? Convert(object?[]? values, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        // Exactly ten values are required, and any other count returns null.
        if (values is not { Length: 10 })
        {
            return null;
        }
        try
        {
            if (values[0] is not GurnetMessageIcon icon) return null;
            // A mode that is missing or not Normal selects the large entry, so Warning in Large
            // returns values[7].
            bool isNormal = values[1] is GurnetMessageWindowMode { } mode && mode == GurnetMessageWindowMode.Normal;
            return icon switch
            {
                GurnetMessageIcon.Normal => isNormal ? values[2] : values[3],
                GurnetMessageIcon.Success => isNormal ? values[4] : values[5],
                GurnetMessageIcon.Warning => isNormal ? values[6] : values[7],
                GurnetMessageIcon.Error => isNormal ? values[8] : values[9],
                _ => null
            };
        }
        catch (Exception)
        {
            // Any exception during selection becomes null instead of breaking the binding.
            return null;
        }
    }

    public object?[] ConvertBack(object? value, Type[] targetTypes, object? parameter,
        System.Globalization.CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
