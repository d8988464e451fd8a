/*
 * Replaces the pipe's full-circle mesh with a sector. Arcs of points are generated for the outer
 * and inner radius at both ends of the axis. These arcs are then joined into the two cut faces,
 * the bottom and top caps, the inner wall and the outer wall. StartAngle and Angle, in degrees
 * around the axis, choose which sector is built.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;

namespace Sytazo.Paint.Chart;

public class PieVisual3D : PipeVisual3D
{
    public ModelVisual3D Parent { get; set; }

    /// <summary>
    /// Registered without a change callback; the value is read whenever Tessellate runs.
    /// </summary>
    public static readonly DependencyProperty StartAngleProperty = DependencyProperty.Register(
        "StartAngle", typeof(double), typeof(PieVisual3D), new PropertyMetadata(0.0));

    public double StartAngle
    {
        get => (double)GetValue(StartAngleProperty);
        set => SetValue(StartAngleProperty, value);
    }

    public static readonly DependencyProperty AngleProperty = DependencyProperty.Register(
        "Angle", typeof(double), typeof(PieVisual3D), new PropertyMetadata(0.0));

    public double Angle
    {
        get => (double)GetValue(AngleProperty);
        set => SetValue(AngleProperty, value);
    }

    protected override MeshGeometry3D Tessellate()
    {
        //外径
        var outPoints1 = GetPiePoints(Point1, StartAngle, Angle, Diameter / 2);
        //内径
        var innerPoints1 = GetPiePoints(Point1, StartAngle, Angle, InnerDiameter / 2);
        var outPoints2 = GetPiePoints(Point2, StartAngle, Angle, Diameter / 2);
        var innerPoints2 = GetPiePoints(Point2, StartAngle, Angle, InnerDiameter / 2);
        var meshBuilder = new MeshBuilder();
        AddSideFace(meshBuilder, outPoints1, innerPoints1, outPoints2, innerPoints2);
        AddFace(meshBuilder, innerPoints1, outPoints1);
        AddFace(meshBuilder, outPoints2, innerPoints2);
        // With an InnerDiameter of 0, every inner point collapses onto the axis, so the inner wall
        // would have no area and is skipped. The caps then become fans to the centre.
        if (InnerDiameter > 0)
        {
            AddFace(meshBuilder, innerPoints2, innerPoints1);
        }

        AddFace(meshBuilder, outPoints1, outPoints2);
        var mesh = meshBuilder.ToMesh();
        return mesh;
    }

    private void AddFace(MeshBuilder builder, List<Point3D> l1, List<Point3D> l2)
    {
        // Texture u advances by 1/Count for each segment along the arc, while v is 0 on l1 and 1
        // on l2. Each segment is split into two triangles.
        var xStart = 1.0 / l1.Count;
        for (var i = 0; i < l1.Count - 1; i++)
        {
            builder.AddTriangle(l2[i], l1[i], l2[i + 1], new Point(xStart * i, 1), new Point(xStart * i, 0),
                new Point(xStart * (i + 1), 1));
            builder.AddTriangle(l1[i], l1[i + 1], l2[i + 1], new Point(xStart * i, 0), new Point(xStart * (i + 1), 0),
                new Point(xStart * (i + 1), 1));
        }
    }

    private void AddSideFace(MeshBuilder builder, List<Point3D> outP1, List<Point3D> innerP1, List<Point3D> outP2,
        List<Point3D> innerP2)
    {
        // The first pair of triangles closes the cut face at the start angle, and the second pair
        // closes the one at the end angle, using the first and last arc points.
        builder.AddTriangle(outP1.First(), outP2.First(), innerP1.First(), new Point(0, 1), new Point(0, 0),
            new Point(1, 1));
        builder.AddTriangle(outP2.First(), innerP2.First(), innerP1.First(), new Point(0, 0), new Point(1, 0),
            new Point(1, 1));
        builder.AddTriangle(innerP1.Last(), innerP2.Last(), outP1.Last(), new Point(1, 1), new Point(1, 0),
            new Point(0, 1));
        builder.AddTriangle(innerP2.Last(), outP2.Last(), outP1.Last(), new Point(1, 0), new Point(0, 0),
            new Point(0, 1));
    }

    private List<Point3D> GetPiePoints(Point3D origin, double startAngle, double angle, double radius)
    {
        var startVector = Pie3DInfo.PieStartVector3D.GetRotatedVector3D(Pie3DInfo.PieOriginVector3D, startAngle);
        // Yields ThetaDiv + 1 points, including both ends. An angle of 90 with a ThetaDiv of 45
        // gives a point every 2 degrees.
        var angleUnit = angle / ThetaDiv;
        var list = new List<Point3D>();
        for (var i = 0; i <= ThetaDiv; i++)
        {
            // Each point is the start direction rotated a further step about the downward Y axis,
            // scaled by the radius and moved to the end centre.
            var vector = startVector.GetRotatedVector3D(Pie3DInfo.PieOriginVector3D, angleUnit * i);
            var point = vector * radius + origin;
            list.Add(point);
        }

        return list;
    }
}
