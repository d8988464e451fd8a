using System.Collections.Concurrent;
using System.Windows.Media;

namespace Sytazo.Windows.Media
{
    /// <summary>
    /// 按颜色字符串创建并缓存冻结的纯色画刷
    /// </summary>
    public static class BrushCreator
    {
        private static readonly ConcurrentDictionary<string, SolidColorBrush> Brushes =
            new ConcurrentDictionary<string, SolidColorBrush>(System.StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// 获取颜色字符串（如 "#FF0085CD"、"#36415a"）对应的冻结画刷，同一颜色返回同一实例
        /// </summary>
        public static SolidColorBrush GetOrCreate(string color) => Brushes.GetOrAdd(color, key =>
        {
            var brush = new SolidColorBrush((Color) ColorConverter.ConvertFromString(key));
            brush.Freeze();
            return brush;
        });
    }
}
