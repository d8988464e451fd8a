/*
 * Draws a dashed preview rectangle over its element while a size is stored. DrawBoundsPreview
 * stores the size and requests a redraw, ClearValue drops it and redraws, and OnRender draws only
 * when a size is present.
 */
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 元素的装饰层：变换进行时画出元素将要变成的大小的虚线框
    /// </summary>
    public class ElementAdorner : Adorner
    {
        private static readonly Pen PreviewPen = CreatePen();

        private Size? _previewSize;

        public ElementAdorner(Element element) : base(element)
        {
            // Turning off hit testing lets input pass through the preview to the element beneath.
            IsHitTestVisible = false;
        }

        /// <summary>
        /// 画出大小为 <paramref name="size"/> 的预览框
        /// </summary>
        public void DrawBoundsPreview(Size size)
        {
            _previewSize = size;
            InvalidateVisual();
        }

        /// <summary>
        /// 去掉预览框
        /// </summary>
        public void ClearValue()
        {
            _previewSize = null;
            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            if (_previewSize is { } size)
            {
                // The rectangle starts at the adorner's origin, which is the element's top-left
                // corner.
                drawingContext.DrawRectangle(null, PreviewPen, new Rect(size));
            }
        }

        private static Pen CreatePen()
        {
            var pen = new Pen(Brushes.DodgerBlue, 1) { DashStyle = DashStyles.Dash };
            // Freezing lets the single static pen be shared by every adorner instance.
            pen.Freeze();
            return pen;
        }
    }
}
