using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 饼图块生成器
/// </summary>
internal interface IPieItemGenerator
{
    /// <summary>
    /// 创建图表基元
    /// </summary>
    /// <param name="startAngle"></param>
    /// <param name="angle"></param>
    /// <param name="radiu"></param>
    /// <param name="innerRadiu"></param>
    /// <param name="material"></param>
    /// <returns></returns>
    ModelVisual3D CreatePieItem(double startAngle, double angle, double radiu, double innerRadiu, Material material);
}
