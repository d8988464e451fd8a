namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// 可存储的尺寸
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

        public static explicit operator System.Windows.Size(Size size) => new System.Windows.Size(size.Width, size.Height);

        public static explicit operator Size(System.Windows.Size size) => new Size(size.Width, size.Height);
    }
}
