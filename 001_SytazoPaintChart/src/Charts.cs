/*
 * Lists the chart kinds, with None meaning no chart.
 */
namespace Sytazo.Paint.Chart;

/// <summary>
/// 图表类型
/// </summary>
public enum Charts
{
    None,
    Histogram,
    StackHistogram,
    Bar,
    StackBar,
    Pie,
    Line
}
