/*
 * A 12 by 12 circle, white with a one-unit blue outline, inset half a unit so the stroke stays
 * inside the 12-unit box.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Shapes;

namespace Sytazo.Paint.Features.SelectionBoxs
{
    /// <summary>
    /// 选择框边上的拖动点：白底、描边（<see cref="Shape.Stroke"/>）的圆点
    /// </summary>
    public class SelectionBoxCorner : Shape
    {
        public SelectionBoxCorner()
        {
            Width = 12;
            Height = 12;
            Fill = Brushes.White;
            Stroke = Brushes.DodgerBlue;
            StrokeThickness = 1;
        }

        protected override Geometry DefiningGeometry => new EllipseGeometry(new Rect(0.5, 0.5, Width - 1, Height - 1));
    }
}
