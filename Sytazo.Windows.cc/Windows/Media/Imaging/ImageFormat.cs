using System;
using System.IO;
using System.Windows.Media.Imaging;

namespace Sytazo.Windows.Media.Imaging
{
    /// <summary>
    /// 图片文件的格式
    /// </summary>
    public sealed class ImageFormat
    {
        public static readonly ImageFormat Png = new ImageFormat(() => new PngBitmapEncoder());

        public static readonly ImageFormat Jpeg = new ImageFormat(() => new JpegBitmapEncoder());

        public static readonly ImageFormat Bmp = new ImageFormat(() => new BmpBitmapEncoder());

        private readonly Func<BitmapEncoder> _createEncoder;

        private ImageFormat(Func<BitmapEncoder> createEncoder)
        {
            _createEncoder = createEncoder;
        }

        /// <summary>
        /// 按文件扩展名取格式：.jpg/.jpeg 为 JPEG，.bmp 为 BMP，其它为 PNG
        /// </summary>
        public static ImageFormat FromFileName(string fileName) =>
            Path.GetExtension(fileName).ToLowerInvariant() switch
            {
                ".jpg" or ".jpeg" => Jpeg,
                ".bmp" => Bmp,
                _ => Png,
            };

        internal BitmapEncoder CreateEncoder() => _createEncoder();
    }

    public static class BitmapSourceExtensions
    {
        /// <summary>
        /// 把图片按 <paramref name="format"/> 存到 <paramref name="path"/>；<paramref name="overwrite"/> 为 false 时已有文件则抛出异常
        /// </summary>
        public static void SaveToFile(this BitmapSource bitmap, ImageFormat format, string path, bool overwrite)
        {
            var encoder = format.CreateEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            using var stream = new FileStream(path, overwrite ? FileMode.Create : FileMode.CreateNew);
            encoder.Save(stream);
        }
    }
}
