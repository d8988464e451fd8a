/*
 * Storable mirror of a WPF point. Both directions copy X and Y unchanged; only the conversion back
 * to WPF must be written as a cast.
 */
namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// 可存储的二维点。WPF 点隐式转换为它，它显式转换为 WPF 点
    /// </summary>
    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public static explicit operator System.Windows.Point(Point point) => new System.Windows.Point(point.X, point.Y);

        public static implicit operator Point(System.Windows.Point point) => new Point(point.X, point.Y);
    }
}
