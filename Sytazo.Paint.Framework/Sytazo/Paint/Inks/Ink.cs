/*
 * An element that renders one WPF Stroke and reports the stroke's bounds as its outline. It
 * ignores hit testing and redraws whenever the stroke raises Invalidated, for example while points
 * are appended during writing.
 */
using System.Windows;
using System.Windows.Ink;
using System.Windows.Media;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Inks
{
    /// <summary>
    /// 页面上的一笔墨迹。元素放在页面的原点，笔迹按页面坐标画出
    /// </summary>
    public class Ink : Element
    {
        public Ink(Stroke stroke)
        {
            Stroke = stroke;
            IsHitTestVisible = false;
            stroke.Invalidated += (_, _) => InvalidateVisual();
        }

        public Stroke Stroke { get; }

        protected override void OnRender(DrawingContext drawingContext)
        {
            Stroke.Draw(drawingContext);
        }

        protected internal override Rect GetOutlineBounds() => Stroke.GetBounds();
    }
}
