using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 图表模型
/// </summary>
public interface IChartModel
{
    /// <summary>
    /// 获取模型
    /// </summary>
    ModelVisual3D Model { get; set; }
}
