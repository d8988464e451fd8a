// Stand-in for HelixToolkit.Wpf (not served here): LinesVisual3D. The library draws lines of a fixed
// screen width; this stand-in builds each segment as a thin cross of two ribbons in model space.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// Line segments between each pair of <see cref="Points"/> (0–1, 2–3, …) in one <see cref="Color"/>.
    /// </summary>
    public class LinesVisual3D : ModelVisual3D
    {
        /// <summary>
        /// Model-space width of a line of <see cref="Thickness"/> 1.
        /// </summary>
        private const double WidthPerThickness = 0.04;

        public static readonly DependencyProperty PointsProperty = DependencyProperty.Register(
            "Points", typeof(Point3DCollection), typeof(LinesVisual3D), new PropertyMetadata(null, Changed));

        public static readonly DependencyProperty ColorProperty = DependencyProperty.Register(
            "Color", typeof(Color), typeof(LinesVisual3D), new PropertyMetadata(Colors.Black, Changed));

        public static readonly DependencyProperty ThicknessProperty = DependencyProperty.Register(
            "Thickness", typeof(double), typeof(LinesVisual3D), new PropertyMetadata(1.0, Changed));

        public Point3DCollection Points
        {
            get => (Point3DCollection) GetValue(PointsProperty);
            set => SetValue(PointsProperty, value);
        }

        public Color Color
        {
            get => (Color) GetValue(ColorProperty);
            set => SetValue(ColorProperty, value);
        }

        public double Thickness
        {
            get => (double) GetValue(ThicknessProperty);
            set => SetValue(ThicknessProperty, value);
        }

        private static void Changed(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var lines = (LinesVisual3D) d;
            var builder = new MeshBuilder();
            var points = lines.Points ?? new Point3DCollection();
            // Thickness 1 gives a ribbon 0.04 model units wide (0.02 on each side of the segment),
            // so a line looks thinner the farther it is from the camera, unlike the library, where
            // Thickness is a width in screen pixels.
            var half = lines.Thickness * WidthPerThickness / 2;
            for (var i = 0; i + 1 < points.Count; i += 2)
            {
                var direction = points[i + 1] - points[i];
                var across = Vector3D.CrossProduct(direction, new Vector3D(0, 0, 1));
                if (across.LengthSquared < 1e-12) across = Vector3D.CrossProduct(direction, new Vector3D(1, 0, 0));
                across.Normalize();
                var up = Vector3D.CrossProduct(across, direction);
                up.Normalize();
                AddRibbon(builder, points[i], points[i + 1], across * half);
                AddRibbon(builder, points[i], points[i + 1], up * half);
            }

            var material = new MaterialGroup
            {
                Children = { new DiffuseMaterial(Brushes.Black), new EmissiveMaterial(new SolidColorBrush(lines.Color)) },
            };
            // The mesh is rebuilt only when Points, Color or Thickness changes and never when the
            // camera moves, unlike the library, which updates its lines as the camera moves.
            lines.Content = new GeometryModel3D(builder.ToMesh(), material) { BackMaterial = material };
        }

        private static void AddRibbon(MeshBuilder builder, Point3D start, Point3D end, Vector3D offset)
        {
            builder.AddTriangle(start - offset, end - offset, end + offset, new Point(0, 0), new Point(1, 0), new Point(1, 1));
            builder.AddTriangle(start - offset, end + offset, start + offset, new Point(0, 0), new Point(1, 1), new Point(0, 1));
        }
    }
}
