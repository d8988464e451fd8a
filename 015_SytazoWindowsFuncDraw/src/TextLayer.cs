/*
 * Draws a white, outlined coordinate label box next to each point given to RefreshPosition,
 * converting pixel positions to axis values relative to the board centre.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Media;
using Size = System.Windows.Size;

namespace Sytazo.Windows.FuncDraw;

/// <summary>
/// FuncMesh上的文字图层
/// </summary>
public class TextLayer : FrameworkElement
{
    private readonly FuncMesh _funcMesh;

    private IEnumerable<Point> _points = new List<Point>();

    public TextLayer(FuncMesh funcMesh)
    {
        _funcMesh = funcMesh;
    }

    /// <summary>
    /// 传入一群点，用于绘制
    /// </summary>
    /// <param name="points"></param>
    public void RefreshPosition(IEnumerable<Point> points)
    {
        _points = points;
        InvalidateVisual();
    }

    protected override void OnRender(DrawingContext dc)
    {
        // Axis value per pixel. For example, step value 1, scale 1, step width 1 and basic width
        // 50 give 0.02, so a point 100 pixels right of centre reads 2.
        var ratio =
            _funcMesh.GraduationTagValueStep.Width * _funcMesh.GraduationTagScale / _funcMesh.GraduationTagStep.Width /
            _funcMesh.BasicSize.Width;
        foreach (var point in _points)
        {
            var x = Math.Round((point.X - _funcMesh.BoardSize.Width / 2) * ratio, 2);
            // Y is inverted because screen Y grows downward while axis Y grows upward.
            var y = Math.Round((_funcMesh.BoardSize.Height / 2 - point.Y) * ratio, 2);
            var f = new FormattedText($"({x}, {y})",
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(new FontFamily("微软雅黑"), FontStyles.Normal, FontWeights.Normal,
                    FontStretches.Normal),
                20,
                FuncContext.FuncNormalBrush);
            // The box starts 5 pixels below and right of the point and the text 10 pixels, leaving
            // 5 pixels of padding on each side.
            dc.DrawRectangle(Brushes.White, new Pen(Brushes.Gainsboro, 1),
                new Rect(new Point(point.X + 5, point.Y + 5), new Size(f.Width + 10, f.Height + 10)));
            dc.DrawText(f, new Point(point.X + 10, point.Y + 10));
        }
    }
}
