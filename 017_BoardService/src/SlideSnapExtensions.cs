/*
 * Renders a slide to an image file. TakeSlide lays out the slide and its elements. Then, inside
 * UseReloadedElements, TakeSlidePrivate draws the slide's canvas through a VisualBrush onto a
 * solid background. It saves the result in the format chosen from the file name. A static counter
 * shared by all calls runs a full garbage collection in the background after every sixth snapshot.
 */
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using Sytazo.Paint.Framework;
using Sytazo.Reflection;
using Sytazo.Windows.Mathematics.Geometries;
using Sytazo.Windows.Media.Imaging;

namespace BoardService
{
    public static class SlideSnapExtensions
    {
        private static int _takeSlidesCount;
        private const int TriggerGcSlides = 6;

        public static void TakeSlide(this Slide slide, string path, Size size, Color color)
        {
            slide.TakeSlide(x => x.TakeSlidePrivate(path, ImageFormat.FromFileName(path), size, color));
        }

        private static void TakeSlide(this Slide slide, System.Action<Slide> action)
        {
            UpdateLayout(slide);
            slide.UseReloadedElements(action);
        }

        private static void TakeSlidePrivate(this Slide slide, string path, ImageFormat format, Size size, Color color)
        {
            // size ä¸åè®¸ä¸º 0ï¼è¿éå¯ä»¥å·ç¨å®å·æ¥æå®
            if (size == default)
            {
                // A zero size falls back to 1280×720, so the bitmap has non-zero dimensions.
                size = new Size(1280, 720);
            }
            var slideBounds = new Rect(new Point(), new Point(slide.Width, slide.Height));
            var contentBounds = Geometry2D.UnionRect(slide.Elements.Select(temp => temp.Outline.GetExternalBounds(true)));
            var slideBoundsWithTolerance = slideBounds;
            slideBoundsWithTolerance.Inflate(new Size(5, 5));
            // Content that fits inside the slide inflated by 5 on every side, or no content at
            // all, is rendered as the whole slide.
            if (slideBoundsWithTolerance.Contains(contentBounds) || contentBounds.IsEmpty)
            {
                contentBounds = slideBounds;
            }
            else
            {
                // Otherwise the crop grows evenly until it is at least the slide's size, then
                // grows by 1/64 on each side. For a 1000×500 slide, content at (-100,0,1200,300)
                // becomes (-100,-100,1200,500), then (-118.75,-107.8125,1237.5,515.625).
                if (contentBounds.Width < slide.Width)
                {
                    contentBounds.Inflate((slide.Width - contentBounds.Width) / 2, 0);
                }
                if (contentBounds.Height < slide.Height)
                {
                    contentBounds.Inflate(0, (slide.Height - contentBounds.Height) / 2);
                }
                contentBounds.Inflate(new Size(contentBounds.Width / 64, contentBounds.Height / 64));
            }

            var brush = new VisualBrush((Visual)slide.GetProperty("Canvas"))
            {
                Viewbox = contentBounds,
                ViewboxUnits = BrushMappingMode.Absolute
            };
            var background = new Border
            {
                Child = new Rectangle { Fill = brush, Width = size.Width, Height = size.Height },
                Background = new SolidColorBrush(color),
            };
            background.Arrange(new Rect(size));
            // The bitmap uses 96 DPI, so one pixel equals one device-independent unit of size.
            var bitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(background);
            bitmap.SaveToFile(format, path, true);
            TriggerGc();
        }

        /// <summary>
        /// è§¦åå¤ä¸ªé¡µé¢æ¶æ¦è¢çåå§åééåç³»ç»ç GCã
        /// </summary>
        private static void TriggerGc()
        {
            _takeSlidesCount++;
            if (_takeSlidesCount >= int.MaxValue)
            {
                _takeSlidesCount = 0;
            }

            // Only every sixth call collects. The reset to 0 keeps the counter from overflowing,
            // and since 0 % 6 is 0, that call collects too.
            if (_takeSlidesCount % TriggerGcSlides != 0)
            {
                // æªè¾¾å°åéè§¦åæ¡ä»¶æ¶ä¸è¿è¡
                return;
            }

            System.Threading.Tasks.Task.Run(() =>
            {
                // The second Collect reclaims objects whose finalizers ran during
                // WaitForPendingFinalizers.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();
            });
        }

        private static void UpdateLayout(Slide slide)
        {
            // ActualWidth is 0 before the slide has been laid out, so the declared Width is used
            // instead; both values are truncated to int.
            var width = (int)slide.ActualWidth;
            if (width == 0)
            {
                width = (int)slide.Width;
            }
            var height = (int)slide.ActualHeight;
            if (height == 0)
            {
                height = (int)slide.Height;
            }
            slide.Measure(new Size(width, height));
            slide.Arrange(new Rect(0, 0, width, height));
            slide.UpdateLayout();
            foreach (var element in slide.Elements)
            {
                element.UpdateLayout();
            }
        }
    }
}
