using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 二维图表的图表基元
/// </summary>
internal interface IChart2DItem
{
    /// <summary>
    /// 创建图表基元
    /// </summary>
    /// <param name="datas"></param>
    /// <param name="info"></param>
    /// <param name="materials"></param>
    /// <returns></returns>
    List<FrameworkElement> CreateChartItem(List<ChartData> datas, ChartItemInfo info, List<Brush> materials);

    /// <summary>
    /// 获取数据标签
    /// </summary>
    /// <returns></returns>
    List<ChartTextBlock> GetDataTags();

    /// <summary>
    /// 根据图表基元信息更新图元
    /// </summary>
    /// <param name="info"></param>
    void UpdateChartWithChartItemInfo(ChartItemInfo info);
}
