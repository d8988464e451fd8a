/*
 * Wraps one pie slice in its own ModelVisual3D, so that PieChart3D can store a position on the
 * wrapper and find the slice again among its children. The slice is a pipe segment whose axis runs
 * along Y through the origin.
 */
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;

namespace Sytazo.Paint.Chart;

class PieItemGenerator : IPieItemGenerator
{
    /// <summary>
    /// 创建3d饼图一个切片
    /// </summary>
    /// <param name="startAngle">起始角度</param>
    /// <param name="angle">角度</param>
    /// <param name="radiu">半径</param>
    /// <param name="innerRadiu">内径</param>
    /// <param name="material">材料</param>
    /// <returns></returns>
    public ModelVisual3D CreatePieItem(double startAngle, double angle, double radiu, double innerRadiu,
        Material material)
    {
        var parent = new ModelVisual3D();
        // Point1 and Point2 are the bottom and top centres, at y = −1.5 and 1.5 for a Length of 3.
        // Their X and Z come from the axis vector, where both are 0.
        var pieVisual3D = new PieVisual3D
        {
            StartAngle = startAngle,
            Angle = angle,
            Diameter = radiu * 2,
            Point1 = new Point3D(Pie3DInfo.PieOriginVector3D.X, -Pie3DInfo.Length / 2,
                Pie3DInfo.PieOriginVector3D.Z),
            Point2 = new Point3D(Pie3DInfo.PieOriginVector3D.X, Pie3DInfo.Length / 2,
                Pie3DInfo.PieOriginVector3D.Z),
            BackMaterial = material,
            InnerDiameter = innerRadiu * 2,
            Parent = parent
        };
        parent.Children.Add(pieVisual3D);
        return parent;
    }
}
