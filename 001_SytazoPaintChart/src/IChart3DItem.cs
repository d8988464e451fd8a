using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 3D图的基元
/// </summary>
internal interface IChart3DItem
{
    /// <summary>
    /// 创建图表基元
    /// </summary>
    /// <param name="data"></param>
    /// <param name="info"></param>
    /// <param name="index"></param>
    /// <param name="materials"></param>
    /// <returns></returns>
    ModelVisual3D CreateChartItem(ChartData data, ChartItemInfo info, int index, List<Brush> materials);

    /// <summary>
    /// 获取数据标签
    /// </summary>
    /// <returns></returns>
    List<TagDetail> GetTagDetails();
}
