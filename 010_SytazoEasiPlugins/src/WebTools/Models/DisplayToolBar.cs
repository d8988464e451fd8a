/*
 * Exposes a web tool's toolbar settings as typed properties over the base item's key-value
 * storage, each stored under its own property name. The close-button margin is saved as one
 * comma-separated text value and rebuilt as a Thickness when read.
 */
using System.Globalization;
using System.Windows;
using Sytazo.Configurations;

namespace Sytazo.EasiPlugins.WebTools.Models;

public class DisplayToolBar : ExtensionUIItem
{
    public string IconGeometry
    {
        set => SetValue(value, nameof(IconGeometry));
        get => GetString(nameof(IconGeometry));
    }

    public string IconGeometry_Hd
    {
        set => SetValue(value, nameof(IconGeometry_Hd));
        get => GetString(nameof(IconGeometry_Hd));
    }

    public bool ShowInExternalToolsArea
    {
        set => SetValue(value, nameof(ShowInExternalToolsArea));
        // An unset value reads as false rather than null.
        get => GetBoolean(nameof(ShowInExternalToolsArea)) ?? false;
    }

    public Thickness? CloseButtonPosition
    {
        get
        {
            // 读取 "左,上,右,下"；没有设置或不能识别时为 null
            var values = ((string)GetString(nameof(CloseButtonPosition))).Split(',')
                .Select(x => double.TryParse(x, NumberStyles.Float, CultureInfo.InvariantCulture, out var v) ? v : (double?)null).ToList();
            // All four parts must parse as numbers. For example, "10,20,0,5" gives Left 10, Top
            // 20, Right 0 and Bottom 5, while an empty value splits into one empty part and yields
            // null.
            return values.Count == 4 && values.All(v => v.HasValue)
                ? new Thickness(values[0]!.Value, values[1]!.Value, values[2]!.Value, values[3]!.Value)
                : null;
        }
        set
        {
            // 保存边距
            if (value == null)
            {
                // 传入 null 表示移除设置
                SetValue("", nameof(CloseButtonPosition));
            }
            else
            {
                var t = value.Value;
                SetValue($"{t.Left},{t.Top},{t.Right},{t.Bottom}", nameof(CloseButtonPosition));
            }
        }
    }
}
