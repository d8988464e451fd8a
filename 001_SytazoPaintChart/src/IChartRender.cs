using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 图表渲染器的接口
/// </summary>
public interface IChartRender
{
    /// <summary>
    /// 改变图表大小
    /// </summary>
    /// <param name="scaleX"></param>
    /// <param name="scaleY"></param>
    void ResizeChart(double scaleX, double scaleY);

    /// <summary>
    /// 更新图表的范围
    /// </summary>
    Rect UpdateChartBounds();

    /// <summary>
    /// 更新数据
    /// </summary>
    /// <param name="datas"></param>
    /// <param name="xTitles"></param>
    /// <param name="initSize"></param>
    void UpdateData(List<ChartData> datas, List<string> xTitles, Size initSize);

    /// <summary>
    /// 设置渲染材质
    /// </summary>
    /// <param name="materials"></param>
    void SetMaterials(List<Brush> materials);

    /// <summary>
    /// 图表加载完成的事件
    /// </summary>
    event EventHandler ChartLoaded;

    /// <summary>
    /// 拖动变换开始
    /// </summary>
    event EventHandler ChartResizeStarted;

    /// <summary>
    /// 数据标签的可见性
    /// </summary>
    Visibility DataTagVisibility { get; set; }

    /// <summary>
    /// 间隙缩放系数（组内）
    /// </summary>
    double ItemIntersticeScale { get; set; }

    /// <summary>
    /// 间隙缩放系数（组间）
    /// </summary>
    double GroupIntersticeScale { get; set; }

    /// <summary>
    /// 文本颜色
    /// </summary>
    Brush TextForeground { get; set; }

    /// <summary>
    /// 文本大小
    /// </summary>
    double TextFontSize { get; set; }

    /// <summary>
    /// 背景
    /// </summary>
    Color BackgroundColor { get; set; }

    /// <summary>
    /// 坐标轴颜色
    /// </summary>
    SolidColorBrush CoordinateBrush { get; set; }

    /// <summary>
    /// 背景材质不透明度
    /// </summary>
    double BackgroundOpacity { get; set; }
}
