/*
 * Draws one grid cell as a live, uniformly stretched VisualBrush of a slide. Before each redraw it
 * copies the cell's FlexibleImage settings onto the slide and lays out a slide that is off the
 * visual tree, so the brush has something to paint.
 */
using Sytazo.Paint.Framework;
using Sytazo.Windows.Media;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 格子里的一格：画出一页图片的缩略图
    /// </summary>
    public class PhotoShowElement : Element
    {
        private readonly Slide _slide;

        public PhotoShowElement(Slide slide)
        {
            _slide = slide;
            Content = new Border { Background = new VisualBrush(slide) { Stretch = Stretch.Uniform } };
            // A slide whose width or height is unset (NaN) gets 1 for that dimension, so the cell
            // always has a finite size.
            Size = new Size(double.IsNaN(slide.Width) ? 1 : slide.Width, double.IsNaN(slide.Height) ? 1 : slide.Height);
            // Refreshes every time the cell is loaded, so the slide picks up the cell's current
            // FlexibleImage values.
            Loaded += (_, _) => InvalidateSlideVisual();
        }

        /// <summary>
        /// 按页面现在的样子重画缩略图。不显示的页面不在可视树上，在这里布局，它的图片按格子的大小解码
        /// </summary>
        public void InvalidateSlideVisual()
        {
            FlexibleImage.SetRenderingMode(_slide, FlexibleImage.GetRenderingMode(this));
            FlexibleImage.SetOutOfTreeSize(_slide, FlexibleImage.GetOutOfTreeSize(this));
            // Only a slide with no visual parent and a definite size is measured and arranged
            // here, at its own width and height. A slide shown elsewhere keeps the layout its
            // parent gives it.
            if (VisualTreeHelper.GetParent(_slide) == null && !double.IsNaN(_slide.Width) && !double.IsNaN(_slide.Height))
            {
                var size = new Size(_slide.Width, _slide.Height);
                _slide.Measure(size);
                _slide.Arrange(new Rect(size));
            }

            InvalidateVisual();
        }
    }
}
