using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 3d饼图相关
/// </summary>
public class Pie3DInfo
{
    /// <summary>
    /// 饼图起点
    /// </summary>
    public static readonly Vector3D PieStartVector3D = new Vector3D(0, 0, 1);

    /// <summary>
    /// 饼图中起点画一条垂线向下，这个值就是垂线上每个点的方向
    /// </summary>
    public static readonly Vector3D PieOriginVector3D = new Vector3D(0, -1, 0);

    /// <summary>
    /// Height of each slice along the vertical axis.
    /// </summary>
    public const double Length = 3;
}
