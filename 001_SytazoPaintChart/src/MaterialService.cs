/*
 * Supplies fixed six-brush colour palettes and picks a brush for a series index. GetMaterials
 * returns a fresh copy of one palette. GetBrushFromMaterial maps any index onto such a list. Past
 * the end of the list it reuses the brush at index modulo count and lightens or darkens solid
 * colours, so wrapped entries differ from the originals.
 */
using System.Windows.Media;
using Sytazo.Windows.Media;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 材质
/// </summary>
public enum MaterialType
{
    Pure1,
    Pure2,
    Pure3,
    Pure4,
    Pure5,
    Pure6
}

/// <summary>
/// 材质服务
/// </summary>
public static class MaterialService
{
    /// <summary>
    /// 通过当前材质列表的某一项和材质序号获取某一个材质
    /// </summary>
    /// <param name="brushes"></param>
    /// <param name="index"></param>
    /// <returns></returns>
    public static Brush? GetBrushFromMaterial(this List<Brush> brushes, int index)
    {
        // Counts how many full passes the index has made through the list. With six brushes, index
        // 3 gives 0, index 8 gives 1 and index 14 gives 2. An empty list throws
        // DivideByZeroException here.
        int colorAdjustParam = index / brushes.Count; // 如果序号大于材质列表的个数，那么需要调整材质的亮度
        if (colorAdjustParam < 1)
        {
            return brushes[index];
        }

        var originBrush = brushes[index % brushes.Count];
        if (originBrush is not SolidColorBrush colorBrush)
        {
            // Only solid brushes are adjusted. Other brush kinds come back unchanged even when the
            // index wraps.
            return originBrush;
        }

        // Even passes lighten by 0.1 per pass and odd passes darken by 0.05 per pass. With six
        // brushes, index 8 darkens brush 2 by 0.05 and index 14 lightens brush 2 by 0.2.
        return colorAdjustParam % 2 == 0
            ? colorBrush.GetLightBrush(0.1f * colorAdjustParam)
            : colorBrush.GetDarkBrush(0.05f * colorAdjustParam);
    }

    /// <summary>
    /// Each palette is a shared static list of six brushes, built once when the type initialises.
    /// </summary>
    private static readonly List<Brush> _pure1 =
    [
        BrushCreator.GetOrCreate("#FF1ADD7D"),
        BrushCreator.GetOrCreate("#FF46A4FF"),
        BrushCreator.GetOrCreate("#FF00D4D5"),
        BrushCreator.GetOrCreate("#FF13B87B"),
        BrushCreator.GetOrCreate("#FF2C7AC5"),
        BrushCreator.GetOrCreate("#FF00ACB8")
    ];

    private static readonly List<Brush> _pure2 =
    [
        BrushCreator.GetOrCreate("#FFF2C200"),
        BrushCreator.GetOrCreate("#FFFF8040"),
        BrushCreator.GetOrCreate("#FFFF4545"),
        BrushCreator.GetOrCreate("#FFE89300"),
        BrushCreator.GetOrCreate("#FFB0572A"),
        BrushCreator.GetOrCreate("#FF7D3838")
    ];

    private static readonly List<Brush> _pure3 =
    [
        BrushCreator.GetOrCreate("#FFAEB4BD"),
        BrushCreator.GetOrCreate("#FF676B70"),
        BrushCreator.GetOrCreate("#FF969CA3"),
        BrushCreator.GetOrCreate("#FF494D52"),
        BrushCreator.GetOrCreate("#FF83888F"),
        BrushCreator.GetOrCreate("#FF2F3133")
    ];

    private static readonly List<Brush> _pure4 =
    [
        BrushCreator.GetOrCreate("#FFFF774A"),
        BrushCreator.GetOrCreate("#FF96FF59"),
        BrushCreator.GetOrCreate("#FF4AD8FF"),
        BrushCreator.GetOrCreate("#FFFFCF3D"),
        BrushCreator.GetOrCreate("#FF31F589"),
        BrushCreator.GetOrCreate("#FFFFEE57")
    ];

    private static readonly List<Brush> _pure5 =
    [
        BrushCreator.GetOrCreate("#FFD1B358"),
        BrushCreator.GetOrCreate("#FFC29659"),
        BrushCreator.GetOrCreate("#FF8C6D45"),
        BrushCreator.GetOrCreate("#FF595349"),
        BrushCreator.GetOrCreate("#FFC96F4F"),
        BrushCreator.GetOrCreate("#FF7D4F37")
    ];

    private static readonly List<Brush> _pure6 =
    [
        BrushCreator.GetOrCreate("#FFE84200"),
        BrushCreator.GetOrCreate("#FF006EC2"),
        BrushCreator.GetOrCreate("#FF5CA62B"),
        BrushCreator.GetOrCreate("#FFFFBF00"),
        BrushCreator.GetOrCreate("#FF33419E"),
        BrushCreator.GetOrCreate("#FFFF7B00")
    ];

    public static List<Brush> GetMaterials(MaterialType type)
    {
        if (type == MaterialType.Pure1)
        {
            // ToList hands out a new list, so callers can edit it without touching the shared
            // palette. The brush objects inside are still shared.
            return _pure1.ToList();
        }

        if (type == MaterialType.Pure2)
        {
            return _pure2.ToList();
        }

        if (type == MaterialType.Pure3)
        {
            return _pure3.ToList();
        }

        if (type == MaterialType.Pure4)
        {
            return _pure4.ToList();
        }

        if (type == MaterialType.Pure5)
        {
            return _pure5.ToList();
        }

        // Pure6, and any enum value not matched above, falls back to this palette.
        return _pure6.ToList();
    }
}
