/*
 * Maps a chart type to the item generator used to draw it. Each call returns a new instance.
 */
namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 图表工厂
    /// </summary>
    static class ChartFactory
    {
        public static IChart2DItem CreateChart2DItemGenerator(Charts type)
        {
            switch (type)
            {
                case Charts.Histogram:
                    return new HistogramChart2DItem();
                case Charts.StackHistogram:
                    return new HistogramStackChart2DItem();
                case Charts.Line:
                    return new LineChart2DItem();
                case Charts.Bar:
                    return new BarChart2DItem();
                // Any type not matched above falls back to the stacked bar generator.
                default:
                    return new BarStackChart2DItem();
            }
        }
    }
}
