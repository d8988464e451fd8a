/*
 * Storable mirror of a WPF size, copied unchanged both ways. The cast to WPF goes through the WPF
 * Size constructor, which throws ArgumentException for a negative width or height.
 */
namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// 可存储的尺寸，与 WPF 尺寸互相隐式转换
    /// </summary>
    public struct Size
    {
        public Size(double width, double height)
        {
            Width = width;
            Height = height;
        }

        public double Width { get; set; }

        public double Height { get; set; }

        public static implicit operator System.Windows.Size(Size size) => new System.Windows.Size(size.Width, size.Height);

        public static implicit operator Size(System.Windows.Size size) => new Size(size.Width, size.Height);
    }
}
