/*
 * Bridges a small storable brush hierarchy and WPF brushes. Going from WPF, only a SolidColorBrush
 * survives: it becomes a ColorBrush whose Color is copied channel by channel, and every other
 * brush kind becomes null. Going back, null stays null and each subclass builds its own WPF brush;
 * ColorBrush returns one that is frozen.
 */
using System.Windows.Media;

namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// 可存储的画刷。WPF 画刷隐式转换为它，它显式转换为 WPF 画刷；不能存储的 WPF 画刷转换为 null
    /// </summary>
    public abstract class Brush
    {
        public static explicit operator System.Windows.Media.Brush(Brush brush) => brush?.ToMediaBrush();

        public static implicit operator Brush(System.Windows.Media.Brush brush) =>
            brush is SolidColorBrush solidColorBrush ? new ColorBrush { Color = (Color) solidColorBrush.Color } : null;

        /// <summary>
        /// 创建对应的 WPF 画刷
        /// </summary>
        protected abstract System.Windows.Media.Brush ToMediaBrush();
    }

    /// <summary>
    /// 纯色画刷
    /// </summary>
    public class ColorBrush : Brush
    {
        public Color Color { get; set; }

        protected override System.Windows.Media.Brush ToMediaBrush()
        {
            var brush = new SolidColorBrush((System.Windows.Media.Color) Color);
            // A frozen brush is immutable and can be used from threads other than the one that
            // created it.
            brush.Freeze();
            return brush;
        }
    }
}
