// Stand-in for HelixToolkit.Wpf (not served here): PipeVisual3D, a tube between two points.
using System;
using System.Windows;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// A tube from <see cref="Point1"/> to <see cref="Point2"/> with an outer and an inner diameter, its round
    /// divided into <see cref="ThetaDiv"/> steps.
    /// </summary>
    public class PipeVisual3D : MeshElement3D
    {
        public static readonly DependencyProperty Point1Property = DependencyProperty.Register(
            "Point1", typeof(Point3D), typeof(PipeVisual3D), new PropertyMetadata(new Point3D(0, 0, 0), GeometryChanged));

        public static readonly DependencyProperty Point2Property = DependencyProperty.Register(
            "Point2", typeof(Point3D), typeof(PipeVisual3D), new PropertyMetadata(new Point3D(0, 0, 10), GeometryChanged));

        public static readonly DependencyProperty DiameterProperty = DependencyProperty.Register(
            "Diameter", typeof(double), typeof(PipeVisual3D), new PropertyMetadata(1.0, GeometryChanged));

        public static readonly DependencyProperty InnerDiameterProperty = DependencyProperty.Register(
            "InnerDiameter", typeof(double), typeof(PipeVisual3D), new PropertyMetadata(0.0, GeometryChanged));

        public static readonly DependencyProperty ThetaDivProperty = DependencyProperty.Register(
            "ThetaDiv", typeof(int), typeof(PipeVisual3D), new PropertyMetadata(36, GeometryChanged));

        public Point3D Point1
        {
            get => (Point3D) GetValue(Point1Property);
            set => SetValue(Point1Property, value);
        }

        public Point3D Point2
        {
            get => (Point3D) GetValue(Point2Property);
            set => SetValue(Point2Property, value);
        }

        public double Diameter
        {
            get => (double) GetValue(DiameterProperty);
            set => SetValue(DiameterProperty, value);
        }

        public double InnerDiameter
        {
            get => (double) GetValue(InnerDiameterProperty);
            set => SetValue(InnerDiameterProperty, value);
        }

        public int ThetaDiv
        {
            get => (int) GetValue(ThetaDivProperty);
            set => SetValue(ThetaDivProperty, value);
        }

        protected override MeshGeometry3D Tessellate()
        {
            var axis = Point2 - Point1;
            axis.Normalize();
            var u = Vector3D.CrossProduct(axis, Math.Abs(axis.Z) < 0.9 ? new Vector3D(0, 0, 1) : new Vector3D(1, 0, 0));
            u.Normalize();
            var v = Vector3D.CrossProduct(axis, u);
            double outer = Diameter / 2, inner = InnerDiameter / 2;
            var builder = new MeshBuilder();
            for (var i = 0; i < ThetaDiv; i++)
            {
                var d0 = Direction(u, v, i);
                var d1 = Direction(u, v, i + 1);
                AddQuad(builder, Point1 + outer * d0, Point1 + outer * d1, Point2 + outer * d1, Point2 + outer * d0);
                AddQuad(builder, Point1 + inner * d0, Point2 + inner * d0, Point2 + inner * d1, Point1 + inner * d1);
                AddQuad(builder, Point2 + inner * d0, Point2 + outer * d0, Point2 + outer * d1, Point2 + inner * d1);
                AddQuad(builder, Point1 + inner * d0, Point1 + inner * d1, Point1 + outer * d1, Point1 + outer * d0);
            }

            return builder.ToMesh();
        }

        private Vector3D Direction(Vector3D u, Vector3D v, int step)
        {
            var angle = 2 * Math.PI * step / ThetaDiv;
            return u * Math.Cos(angle) + v * Math.Sin(angle);
        }

        private static void AddQuad(MeshBuilder builder, Point3D p0, Point3D p1, Point3D p2, Point3D p3)
        {
            builder.AddTriangle(p0, p1, p2, new Point(0, 0), new Point(1, 0), new Point(1, 1));
            builder.AddTriangle(p0, p2, p3, new Point(0, 0), new Point(1, 1), new Point(0, 1));
        }
    }
}
