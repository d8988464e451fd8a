/*
 * Color is a struct and can't be const, so the ink color is static readonly while the thickness is
 * const.
 */
using System.Windows.Media;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 图片展示的默认批注笔，清空时恢复
    /// </summary>
    public static class PhotoShowsDefaultSettings
    {
        public static readonly Color InkColor = Colors.Red;

        public const double InkThickness = 4;
    }
}
