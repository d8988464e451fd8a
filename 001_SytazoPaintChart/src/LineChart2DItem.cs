/*
 * Builds a line chart as one LinePath per series plus a value label above each point. It returns
 * lines and labels in a single list, lines first, that the host adds to its item grid. Points are
 * recomputed from the same geometry rule when the host resizes. Labels are stored in series order,
 * so a label's index is series × point count + point.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 折线统计图
/// </summary>
internal class LineChart2DItem : IChart2DItem
{
    private List<ChartTextBlock> _dataTags;
    private List<ChartData> _datas;
    private List<FrameworkElement> _lines;

    public List<FrameworkElement> CreateChartItem(List<ChartData> datas, ChartItemInfo info,
                                                  List<Brush> materials)
    {
        _datas = datas;
        _lines = new List<FrameworkElement>();
        var count = datas.Count;
        var valueCount = datas.First().Values.Count;
        // Each category gets an equal slot of the available width.
        var width = info.ItemWidth / valueCount;
        _dataTags = new List<ChartTextBlock>();
        for (var i = 0; i < count; i++)
        {
            var data = datas[i];
            var points = GetLinePoints(data, width, info);
            var brush = MaterialService.GetBrushFromMaterial(materials, i);
            var linePath = new LinePath(points, brush);
            _lines.Add(linePath);
            _dataTags.AddRange(CreateDataTextTags(points, data));
        }

        // Labels come after the lines in the list so they are drawn on top of the lines.
        _lines.AddRange(_dataTags);
        return _lines;
    }

    public List<ChartTextBlock> GetDataTags()
    {
        return _dataTags;
    }

    public void UpdateChartWithChartItemInfo(ChartItemInfo info)
    {
        // Every series is assumed to have as many values as the first; the label index below
        // depends on it.
        var rectCount = _datas.First().Values.Count;
        var width = info.ItemWidth / rectCount;
        var lines = _lines.OfType<LinePath>().ToList();
        for (var i = 0; i < lines.Count; i++)
        {
            var points = GetLinePoints(_datas[i], width, info);
            lines[i].KeyPoints = points;
            // Moves each label to stay 12 px above its recomputed point.
            for (var j = 0; j < points.Count; j++)
                _dataTags[i * rectCount + j].SetOrigion(new Point(points[j].X, points[j].Y - 12));
        }
    }

    private List<Point> GetLinePoints(ChartData data, double width, ChartItemInfo info)
    {
        var points = new List<Point>();
        for (var j = 0; j < data.Values.Count; j++)
        {
            // Each point sits at the centre of its slot; with a slot of 100 the x values are 50,
            // 150, 250 and so on.
            var x = width * j + width / 2;
            // Converts the value into pixels: with value 50, ratio 20 and 94 px per step, the
            // height is 2.5 × 94 = 235, so a baseline at 388 gives y = 153.
            var length = data.Values[j] / info.Ratio * info.PerLength;
            var y = info.ItemPosition2D.Y - length;
            points.Add(new Point(x, y));
        }

        return points;
    }

    private List<ChartTextBlock> CreateDataTextTags(List<Point> points, ChartData data)
    {
        return data.Values.Select((t, i) =>
        {
            // Invariant culture keeps the decimal separator independent of the user's locale.
            var tag = new ChartTextBlock { Text = data.Values[i].ToString(CultureInfo.InvariantCulture) };
            tag.Origion = new Point(points[i].X, points[i].Y - 12);
            tag.TextVerticalAlignment = VerticalAlignment.Bottom;
            return tag;
        }).ToList();
    }
}
