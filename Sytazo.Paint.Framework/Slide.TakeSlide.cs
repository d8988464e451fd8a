/*
 * Renders the slide through a VisualBrush into a bitmap of the requested size and writes it as a
 * PNG, laying the slide out first when nothing hosts it.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace Sytazo.Paint.Framework
{
    public partial class Slide
    {
        /// <summary>
        /// 把页面按原大小保存为 PNG 图片
        /// </summary>
        public void TakeSlide(string path) => TakeSlide(path, new Size(Width, Height));

        /// <summary>
        /// 把页面缩放到 <paramref name="size"/> 保存为 PNG 图片
        /// </summary>
        public void TakeSlide(string path, Size size)
        {
            var bounds = new Rect(0, 0, Width, Height);
            // 不在画板上显示的页面没有布局，先按页面大小布局
            if (VisualParent is null)
            {
                Measure(bounds.Size);
                Arrange(bounds);
                UpdateLayout();
            }

            var visual = new DrawingVisual();
            using (var context = visual.RenderOpen())
            {
                // The scale is set per axis. For example, a 1920×1080 slide drawn into 480×270
                // gives 0.25 on both axes; differing aspect ratios stretch the image.
                context.PushTransform(new ScaleTransform(size.Width / bounds.Width, size.Height / bounds.Height));
                context.DrawRectangle(new VisualBrush(this), null, bounds);
            }

            // The pixel size rounds up, so 480.4 wide becomes 481. At 96 DPI one unit is one
            // pixel.
            var bitmap = new RenderTargetBitmap((int)Math.Ceiling(size.Width), (int)Math.Ceiling(size.Height), 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(visual);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            // File.Create replaces any existing file at path.
            using var stream = File.Create(path);
            encoder.Save(stream);
        }
    }
}
