/*
 * Storable copy of a WPF color as four plain bytes. Both conversions are implicit because they
 * copy A, R, G and B unchanged, so a round trip gives back the same color.
 */
namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// 可存储的 ARGB 颜色，与 WPF 颜色互相隐式转换
    /// </summary>
    public struct Color
    {
        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public static implicit operator System.Windows.Media.Color(Color color) =>
            System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);

        public static implicit operator Color(System.Windows.Media.Color color) =>
            new Color { A = color.A, R = color.R, G = color.G, B = color.B };
    }
}
