using Sytazo.Paint.Chart;

namespace Tests.PaintChart;

public class ChartServiceTests
{
    [Theory]
    [InlineData(47, 5, 12)]      // below 100: whole maximum over the intervals, plus 1
    [InlineData(347, 5, 87.5)]   // 3.47e2 rounds up to 350 over 4 intervals
    [InlineData(300, 5, 75)]     // an exact mantissa divides as it is
    [InlineData(0.45, 5, 0.115)] // below 1: 4.5e-1 rounds up to 0.46 over 4 intervals
    public void AxisStepCoversTheMaximum(double maximum, int tagCount, double step)
    {
        Assert.Equal(step, ChartService.GetRatio(maximum, tagCount), 9);
    }

    [Fact]
    public void AxisStepRefusesAMaximumThatIsNotPositive()
    {
        Assert.Throws<ArgumentException>(() => ChartService.GetRatio(0, 5));
    }

    [Fact]
    public void ItemWidthSharesTheWidthWithTheGaps()
    {
        // 6 items in 3 groups: 4 group gaps of 1.2 and 3 item gaps of 0.2 item widths.
        Assert.Equal(100 / 11.4, ChartService.GetChartItemWidth(6, 3, (0.2, 1.2), 100), 9);
    }

    [Theory]
    [InlineData(Charts.Pie, DisplayDataType.Column)]
    [InlineData(Charts.Line, DisplayDataType.Row)]
    public void PieChartsShowColumnsAndOthersRows(Charts chart, DisplayDataType expected)
    {
        Assert.Equal(expected, chart.GetDefaultDisplayDataType());
    }
}
