/*
 * Storable copy of a WPF rectangle's position and size, cast explicitly both ways. WPF's Rect
 * constructor rejects a negative width or height with an ArgumentException, so a stored value with
 * either one negative cannot be cast back to WPF.
 */
namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// 可存储的矩形
    /// </summary>
    public struct Rect
    {
        public Rect(double x, double y, double width, double height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }

        public double X { get; set; }

        public double Y { get; set; }

        public double Width { get; set; }

        public double Height { get; set; }

        public static explicit operator System.Windows.Rect(Rect rect) => new System.Windows.Rect(rect.X, rect.Y, rect.Width, rect.Height);

        public static explicit operator Rect(System.Windows.Rect rect) => new Rect(rect.X, rect.Y, rect.Width, rect.Height);
    }
}
