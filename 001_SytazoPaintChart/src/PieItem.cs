/*
 * A FrameworkElement that fills one ring sector, or a full ring, with a brush. Its geometry is
 * rebuilt from angle, radii, start point and center whenever one of them changes, and
 * InvalidateVisual then makes OnRender draw the new shape. The angle is fixed at construction;
 * radii, start point, center and material can change later.
 */
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Chart;

internal class PieItem : FrameworkElement
{
    private Brush _material;
    private Geometry _pieGeometries;
    private double _outterRadius;
    private double _innerRadius;
    private readonly double _angle;
    private Point _startPoint;
    private Point _center;

    public double OutterRadius
    {
        get => _outterRadius;
        set
        {
            _outterRadius = value;
            // Geometry is rebuilt before InvalidateVisual so the next render sees the new radius.
            _pieGeometries = CreatePieGeometries(_angle, (value, _innerRadius), _startPoint, _center);
            InvalidateVisual();
        }
    }
    public double InnerRadius {
        get => _innerRadius;
        set
        {
            _innerRadius = value;
            _pieGeometries = CreatePieGeometries(_angle, (_outterRadius, value), _startPoint, _center);
            InvalidateVisual();
        }
    }

    public PieItem(double angle, (double, double) radius, Point startPoint, Point center,  Brush material)
    {
        _material = material;
        _angle = angle;
        _startPoint = startPoint;
        _center = center;
        _outterRadius = radius.Item1;
        _innerRadius = radius.Item2;
        _pieGeometries = CreatePieGeometries(angle, radius, startPoint, center);
    }

    /// <summary>
    /// Replaces all layout inputs together and rebuilds once, whereas each radius setter rebuilds
    /// on its own.
    /// </summary>
    public void ResizePie((double, double) radius, Point startPoint, Point center)
    {
        _startPoint = startPoint;
        _center = center;
        _outterRadius = radius.Item1;
        _innerRadius = radius.Item2;
        _pieGeometries = CreatePieGeometries(_angle, radius, startPoint, center);
        InvalidateVisual();
    }

    public void SetMaterial(Brush material)
    {
        _material = material;
        InvalidateVisual();
    }

    protected override void OnRender(DrawingContext drawingContext)
    {
        drawingContext.DrawGeometry(_material, null, _pieGeometries);
    }

    private Geometry CreatePieGeometries(double angle, (double, double) radius, Point startPoint, Point center)
    {
        // Near 360 degrees the sector's start and end points coincide, so the ring is built from
        // two circles instead of arcs.
        if (Math.Abs(angle - 360) < 0.001)
        {
            // 环
            return GetFullEllipse(radius, center);
        }
        // 从扇形中心位置到外围两边线的向量
        Vector o = startPoint - center;
        Vector otherLineV = Framework.ShapeElementHelper.GetRotateVector(o, angle);
        // 扇形另一个边缘线的端点坐标
        Point endPoint = center + otherLineV;
        // 起始坐标和终点坐标, 分别从圆心照扇形角度投射到内圈半径的圆上
        o.Normalize();
        otherLineV.Normalize();
        // Inner corners lie on the inner circle along the two edge directions; radii (100, 40),
        // center (100, 100) and start (100, 0) put the first at (100, 60).
        Point startPoint_normal = o * radius.Item2 + center;
        Point endPoint_normal = otherLineV * radius.Item2 + center;
        StreamGeometry streamGeometry = new StreamGeometry();
        using (StreamGeometryContext ctx = streamGeometry.Open())
        {
            // Closed outline: inner start, out to the outer start, clockwise outer arc to the end
            // edge, back in, then a counterclockwise inner arc home; angle > 180 picks the large
            // arc.
            ctx.BeginFigure(startPoint_normal, true, true);
            ctx.LineTo(startPoint, true, true);
            ctx.ArcTo(endPoint, new Size(radius.Item1, radius.Item1), 0, angle > 180, SweepDirection.Clockwise, true, true);
            ctx.LineTo(endPoint_normal, true, true);
            ctx.ArcTo(startPoint_normal, new Size(radius.Item2, radius.Item2), 0, angle > 180, SweepDirection.Counterclockwise, true, true);
        }
        return streamGeometry;
    }

    private Geometry GetFullEllipse((double, double) radius, Point center)
    {
        EllipseGeometry outterGeo = new EllipseGeometry(center, radius.Item1, radius.Item1);
        EllipseGeometry innerGeo = new EllipseGeometry(center, radius.Item2, radius.Item2);
        // Exclude removes the inner disk from the outer one; an inner radius of 0 leaves a full
        // disk.
        return Geometry.Combine(outterGeo, innerGeo, GeometryCombineMode.Exclude, null);
    }
}
