/*
 * Builds a 2D pie or ring chart in which each ChartData becomes one PieItem slice sized by its
 * share of the grand total, plus a percentage label. Creation and resizing share the layout pass
 * UpdatePieItemWithAction and differ only in their callbacks, so CreateChartItem must run first:
 * the update reuses its stored data, slices and labels by index.
 */
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Chart;

internal class PieChart2DItem : IChart2DItem
{
    private List<ChartTextBlock> _dataTags;
    private List<FrameworkElement> _pieItems;
    private List<ChartData> _chartDatas;

    public List<FrameworkElement> CreateChartItem(List<ChartData> datas, ChartItemInfo info, List<Brush> materials)
    {
        _chartDatas = datas;
        _pieItems = new List<FrameworkElement>();
        _dataTags = new List<ChartTextBlock>();
        UpdatePieItemWithAction(datas, info, materials, (angle, radius, start, center, material, i) =>
        {
            PieItem pieItem = new PieItem(angle, radius, start, center, material);
            _pieItems.Add(pieItem);
        }, (content, origion, i) =>
        {
            _dataTags.Add(CreatePieDataTags(content, origion));
        });
        // Labels follow all slices in the returned list, which is why the update filters the
        // slices back out with OfType.
        _pieItems.AddRange(_dataTags);
        return _pieItems;
    }

    private void UpdatePieItemWithAction(List<ChartData> datas, ChartItemInfo info, List<Brush> materials,
        Action<double, (double, double), Point, Point, Brush, int> pieAction, Action<string, Point, int> tagAction)
    {
        double r = info.Radius.Item1;
        double dataSum = datas.Sum(x => x.Values.Sum());
        // Each series' sum becomes an angle in degrees; sums 1, 1 and 2 give a total of 4 and
        // angles 90, 90 and 180.
        List<double> scale = datas.Select(x => x.Values.Sum() / dataSum * 360).ToList();
        Point start = new Point(r, 0);
        Point center = new Point(r, r);
        for (int i = 0; i < scale.Count; i++)
        {
            Brush? material = materials is null ? null : MaterialService.GetBrushFromMaterial(materials, i);
            // 创建某一个数据项的扇形图
            pieAction(scale[i], info.Radius, start, center, material, i);
            // 从扇形中心位置到外围两边线的向量
            Vector o = start - center;
            Vector startLine = Framework.ShapeElementHelper.GetRotateVector(o, scale[i]);
            // 从中心位置到某一半角度的向量
            Vector middleLine = Framework.ShapeElementHelper.GetRotateVector(o, scale[i] / 2);
            middleLine.Normalize();
            // 数据指示的圆心位置
            Point tipAndlineCenter = middleLine * ((info.Radius.Item1 + info.Radius.Item2) / 10 * 7.5) + center;
            // The 1, 1, 2 example yields the labels 25%, 25% and 50%.
            double dataPercent = Math.Round(datas[i].Values.Sum() / dataSum * 100, 1);
            tagAction($"{dataPercent}%", tipAndlineCenter, i);
            // The next slice starts where this one ended, so the slices tile the circle in order.
            start = center + startLine;
        }
    }

    public List<ChartTextBlock> GetDataTags()
    {
        return _dataTags;
    }

    public void UpdateChartWithChartItemInfo(ChartItemInfo info)
    {
        List<PieItem> pies = _pieItems.OfType<PieItem>().ToList();
        // No brushes are passed, so material is null here; the resize callback ignores it and each
        // slice keeps its fill.
        UpdatePieItemWithAction(this._chartDatas, info, null, (angle, radius, start, center, material, i) =>
        {
            pies[i].ResizePie(radius, start, center);
        }, (content, origion, i) =>
        {
            _dataTags[i].SetOrigion(origion);
        });
    }

    public ChartTextBlock CreatePieDataTags(string content, Point origin)
    {
        ChartTextBlock tag = new ChartTextBlock
        {
            Foreground = Brushes.White,
            FontSize = 24,
            Text = content,
            Origion = origin
        };
        return tag;
    }
}
