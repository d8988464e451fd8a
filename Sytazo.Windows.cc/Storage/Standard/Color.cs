namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// 可存储的 ARGB 颜色
    /// </summary>
    public struct Color
    {
        public byte A { get; set; }

        public byte R { get; set; }

        public byte G { get; set; }

        public byte B { get; set; }

        public static explicit operator System.Windows.Media.Color(Color color) =>
            System.Windows.Media.Color.FromArgb(color.A, color.R, color.G, color.B);

        public static explicit operator Color(System.Windows.Media.Color color) =>
            new Color { A = color.A, R = color.R, G = color.G, B = color.B };
    }
}
