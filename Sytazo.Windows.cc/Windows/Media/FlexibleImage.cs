using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Sytazo.Windows.Media
{
    /// <summary>
    /// 显示图片文件 <see cref="FilePath"/> 的图片：按继承下来的 <see cref="BitmapRenderingMode"/> 和大小决定解码多大的位图，
    /// 只画进缩略图的大量图片因此不必按原图大小解码
    /// </summary>
    public class FlexibleImage : Image
    {
        public static readonly DependencyProperty RenderingModeProperty = DependencyProperty.RegisterAttached(
            "RenderingMode", typeof(BitmapRenderingMode), typeof(FlexibleImage),
            new FrameworkPropertyMetadata(BitmapRenderingMode.Normal, FrameworkPropertyMetadataOptions.Inherits, OnDecodingChanged));

        public static readonly DependencyProperty OutOfTreeSizeProperty = DependencyProperty.RegisterAttached(
            "OutOfTreeSize", typeof(Size), typeof(FlexibleImage),
            new FrameworkPropertyMetadata(Size.Empty, FrameworkPropertyMetadataOptions.Inherits, OnDecodingChanged));

        public static readonly DependencyProperty FilePathProperty = DependencyProperty.Register(
            nameof(FilePath), typeof(string), typeof(FlexibleImage), new PropertyMetadata(null, OnDecodingChanged));

        /// <summary>
        /// 当前的位图解码时的宽度，按原图大小时为 0
        /// </summary>
        private int _decodedWidth = -1;

        public FlexibleImage()
        {
            // 显示出来时换成原图大小的位图
            Loaded += (_, _) => Reload();
        }

        /// <summary>
        /// 图片文件的路径
        /// </summary>
        public string? FilePath
        {
            get => (string?)GetValue(FilePathProperty);
            set => SetValue(FilePathProperty, value);
        }

        public static BitmapRenderingMode GetRenderingMode(DependencyObject element) => (BitmapRenderingMode)element.GetValue(RenderingModeProperty);

        /// <summary>
        /// 设定 <paramref name="element"/> 和它里面的图片的解码方式
        /// </summary>
        public static void SetRenderingMode(DependencyObject element, BitmapRenderingMode value) => element.SetValue(RenderingModeProperty, value);

        public static Size GetOutOfTreeSize(DependencyObject element) => (Size)element.GetValue(OutOfTreeSizeProperty);

        /// <summary>
        /// 设定 <paramref name="element"/> 里面的图片不显示时的解码大小
        /// </summary>
        public static void SetOutOfTreeSize(DependencyObject element, Size value) => element.SetValue(OutOfTreeSizeProperty, value);

        private static void OnDecodingChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FlexibleImage image)
            {
                image._decodedWidth = -1;
                image.Reload();
            }
        }

        private void Reload()
        {
            var size = GetOutOfTreeSize(this);
            var width = !IsLoaded && GetRenderingMode(this) == BitmapRenderingMode.OutOfTreeResizing && !size.IsEmpty && size.Width >= 1
                ? (int)Math.Ceiling(size.Width)
                : 0;
            if (width == _decodedWidth) return;
            _decodedWidth = width;
            if (FilePath is not { } path || !File.Exists(path))
            {
                Source = null;
                return;
            }

            var bitmap = new BitmapImage();
            bitmap.BeginInit();
            // 读完即关闭文件，缓存中的图片文件可以再被替换或删除
            bitmap.CacheOption = BitmapCacheOption.OnLoad;
            bitmap.UriSource = new Uri(Path.GetFullPath(path));
            bitmap.DecodePixelWidth = width;
            bitmap.EndInit();
            bitmap.Freeze();
            Source = bitmap;
        }
    }
}
