/*
 * A class rather than a struct, so that an unset point can be stored as null. Both conversions map
 * null to null and otherwise copy X, Y and Z unchanged.
 */
namespace Sytazo.Storage.Standard
{
    /// <summary>
    /// 可存储的三维点，未设定时为 null。与可空的 WPF 三维点互相隐式转换
    /// </summary>
    public class Point3D
    {
        public double X { get; set; }

        public double Y { get; set; }

        public double Z { get; set; }

        public static implicit operator System.Windows.Media.Media3D.Point3D?(Point3D? point) =>
            point == null ? null : new System.Windows.Media.Media3D.Point3D(point.X, point.Y, point.Z);

        public static implicit operator Point3D?(System.Windows.Media.Media3D.Point3D? point) =>
            point is { } value ? new Point3D { X = value.X, Y = value.Y, Z = value.Z } : null;
    }
}
