/*
 * Picks one of ten bound values for a message button from the button's style and the window mode,
 * for use in a WPF multi-binding. Slot 0 is the style and slot 1 the window mode. The last ten
 * slots come in pairs, normal-mode value then large-mode value, one pair for each style in the
 * order Primary, PrimaryWarning, Secondary, SecondaryWarning, SecondaryBrand.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 信息按钮样式转换器。
/// </summary>
internal class GurnetMessageButtonStyleConverter : IMultiValueConverter
{
    public object? Convert(object?[]? values, Type targetType, object? parameter, System.Globalization.CultureInfo culture)
    {
        // Any count other than twelve, including a null array, returns null, so no slot is read
        // from a misaligned list.
        if (values is not { Length: 12 })
        {
            return null;
        }
        try
        {
            if (values[0] is not GurnetMessageButtonStyle style) return null;
            // A value that is not a window mode, such as an unset binding, counts as not Normal
            // and selects the second entry of the pair; for example Secondary with Large returns
            // values[7].
            bool isNormal = values[1] is GurnetMessageWindowMode { } mode && mode == GurnetMessageWindowMode.Normal;
            
            return style switch
            {
                GurnetMessageButtonStyle.Primary =>
                    isNormal ? values[2] : values[3],
                GurnetMessageButtonStyle.PrimaryWarning =>
                    isNormal ? values[4] : values[5],
                GurnetMessageButtonStyle.Secondary =>
                    isNormal ? values[6] : values[7],
                GurnetMessageButtonStyle.SecondaryWarning =>
                    isNormal ? values[8] : values[9],
                GurnetMessageButtonStyle.SecondaryBrand =>
                    isNormal ? values[10] : values[11],
                _ =>
                    null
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
        // Only one-way bindings work, because any write-back throws.
        throw new NotSupportedException();
    }
}
