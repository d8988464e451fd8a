/*
 * A UserControl that draws a 2D chart: gridlines, value-axis labels, category labels and the data
 * items it gets from a generator chosen by chart type. Bar types lay the value axis out
 * horizontally and the categories vertically; every other type does the reverse, and each method
 * branches on that split. The constructor or UpdateChartData builds everything in a fixed order.
 * Gridlines come first, because they set the _perLength and _lineOffSet fields; category labels
 * follow, then the data items, which are placed from those fields. ResizeCoordinate and
 * SetInterstice later reposition the existing elements in place rather than rebuilding them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;
using Sytazo.Windows.Controls;
using Sytazo.Windows.Media;

namespace Sytazo.Paint.Chart;

/// <summary>
///     2D坐标系
/// </summary>
public partial class Coordinate2DSystem : UserControl
{
    #region ChartSystemOption

    /// <summary>
    /// A change runs WidthRatioChanged, which clips ItemGrid to that fraction of its width.
    /// </summary>
    public static readonly DependencyProperty WidthRatioProperty = DependencyProperty.Register(
        "WidthRatio", typeof(double), typeof(Coordinate2DSystem), new PropertyMetadata(0.0, WidthRatioChanged));

    /// <summary>
    /// Read whenever the axes are built and when they are resized; resizing indexes the existing
    /// lines and labels by this count, so it must match the count they were built with.
    /// </summary>
    public int NumberOfLine { get; set; } = 5;

    public List<ChartTextBlock> DataTags => _item.GetDataTags();

    public List<ChartTextBlock> CoordinateTags
    {
        get
        {
            // Value labels and category labels sit in VTagGrid or HTagGrid depending on
            // orientation, so both grids are merged.
            var tags = VTagGrid.Children.OfType<ChartTextBlock>().ToList();
            tags.AddRange(HTagGrid.Children.OfType<ChartTextBlock>());
            return tags;
        }
    }

    public SolidColorBrush CoordinateBrush
    {
        // Reads the first gridline, which for bar charts is the thick axis line and for other
        // charts is the top gridline.
        get => (SolidColorBrush)LineGrid.Children.OfType<Border>().First().BorderBrush;
        set
        {
            var items = LineGrid.Children.OfType<Border>().ToList();
            // The darker shade goes on the axis line: index 0 for bar charts (left axis) and the
            // last border for other charts (bottom baseline), matching where creation drew the
            // thick line.
            for (var i = 0; i < items.Count; i++)
                if (_type.IsBar())
                    items[i].BorderBrush =
                        i == 0 ? value.GetDarkBrush(0.05F) : value;
                else
                    items[i].BorderBrush =
                        i == items.Count - 1 ? value.GetDarkBrush(0.05F) : value;
        }
    }

    public bool AnimationVisible
    {
        get => _animationVisible;
        set
        {
            _animationVisible = value;
            if (_type != Charts.Line) return;
            // Only line charts hide their items up front; WidthRatioChanged makes ItemGrid visible
            // again once the reveal starts.
            ItemGrid.Visibility = value ? Visibility.Collapsed : Visibility.Visible;
        }
    }

    public double WidthRatio
    {
        get => (double)GetValue(WidthRatioProperty);
        set => SetValue(WidthRatioProperty, value);
    }

    #endregion


    #region Properties

    private const double TagOffSet = 12d;
    /// <summary>
    /// Value represented by one gridline step, derived from the largest data value.
    /// </summary>
    private double _ratio;
    /// <summary>
    /// Pixel spacing between neighbouring gridlines.
    /// </summary>
    private double _perLength;
    private List<Brush> _materials;
    private List<ChartData> _data;
    private readonly Charts _type;
    /// <summary>
    /// Pixel position of the axis line that data items grow from: x for bar charts, y for the
    /// others.
    /// </summary>
    private double _lineOffSet;
    private List<string> _xTitles;
    private IChart2DItem _item;
    private double _itemInterstice;
    private double _groupInterstice;
    private bool _animationVisible = true;

    #endregion


    #region Constructors

    public Coordinate2DSystem(List<ChartData> data, Charts type, Size size, List<Brush> materials,
                              List<string> xTitles, double itemInterstice, double groupInterstice)
    {
        // The type, data and interstice fields are set before CreateCoordinate because
        // UpdateCoordinateTag reads them during the build.
        InitializeComponent();
        _type = type;
        _materials = materials;
        _data = data;
        _itemInterstice = itemInterstice;
        _groupInterstice = groupInterstice;
        Width = size.Width;
        Height = size.Height;
        CreateCoordinate(data, type, size, materials, xTitles);
        Loaded += Coordinate2DSystem_Loaded;
    }

    #endregion


    #region Methods

    private void CreateCoordinate(List<ChartData> datas, Charts type, Size size, List<Brush> materials,
                                  List<string> xTitles)
    {
        _xTitles = xTitles;
        _data = datas;
        // Items use the control size minus the label bands.
        var chartSize = GetChartSize(size);
        ItemGrid.Width = chartSize.Width;
        ItemGrid.Height = chartSize.Height;
        var maxDataValue = GetMaxDataValue(datas, type);
        _ratio = ChartService.GetRatio(maxDataValue, NumberOfLine);
        CreateCoordinate(chartSize, NumberOfLine, _ratio, xTitles, type);
        // Runs after the axis is built, so _lineOffSet and _perLength already hold the values for
        // this size.
        CreateDataItems(datas, chartSize, materials, type);
    }

    private void Coordinate2DSystem_Loaded(object sender, RoutedEventArgs e)
    {
        // Unsubscribing makes the entrance storyboard run only on the first load, not when the
        // control is re-added to the tree.
        Loaded -= Coordinate2DSystem_Loaded;
        if (!AnimationVisible) return;
        if (_type.IsBar())
            ((Storyboard)Resources["ShowHorizonItem"]).Begin();
        else if (_type == Charts.Line)
            ((Storyboard)Resources["LineStoryboard"]).Begin();
        else
            ((Storyboard)Resources["ShowVerticalItem"]).Begin();
    }

    private Size GetChartSize(Size size)
    {
        return new Size(size.Width - VTagGrid.Width, size.Height - HTagGrid.Height);
    }

    private void CreateCoordinate(Size chartSize, int numberOfLine, double ratio, List<string> xTitles, Charts type)
    {
        if (type.IsBar())
        {
            CreateVCoordinateLineAndXTag(chartSize.Width, numberOfLine, ratio);
            // For bar charts the categories run down the vertical side, so the chart height is
            // passed and the callback uses the computed offset as y.
            UpdateCoordinateTag(chartSize.Height, xTitles, (tag, title, y) =>
            {
                tag.Text = title;
                tag.Origion = new Point(VTagGrid.Width, y);
                tag.TextHorizonAlignment = HorizontalAlignment.Right;
                VTagGrid.Children.Add(tag);
            });
        }
        else
        {
            CreateHCoordinateLineAndYTag(chartSize.Height, numberOfLine, ratio);
            UpdateCoordinateTag(chartSize.Width, xTitles, (tag, title, x) =>
            {
                tag.Text = title;
                tag.Origion = new Point(x, HTagGrid.Height / 2);
                HTagGrid.Children.Add(tag);
            });
        }
    }

    private void CreateHCoordinateLineAndYTag(double height, int numberOfLine, double ratio)
    {
        var lineStyle = (Style)Resources["HLineStyle"];
        // With height 400 and 5 lines, (400 − 24) / 4 = 94, giving lines at 12, 106, 200, 294 and
        // 388.
        _perLength = (height - TagOffSet * 2) / (numberOfLine - 1);
        for (var i = 0; i < numberOfLine; i++)
        {
            var border = new Border { Style = lineStyle, Margin = new Thickness(0, TagOffSet + _perLength * i, 0, 0) };
            if (i == numberOfLine - 1)
            {
                // The last line is the zero baseline; with the numbers above it sits at 388, and
                // data items are measured upward from it.
                _lineOffSet = TagOffSet + _perLength * i;
                //最后一条线更粗更深
                border.BorderThickness = new Thickness(0, 2, 0, 0);
                border.BorderBrush = BrushCreator.GetOrCreate("#FF999999");
                border.Height = 2;
            }

            LineGrid.Children.Add(border);
            var tag = new ChartTextBlock
            {
                Text = $"{ratio * (numberOfLine - i - 1):G15}",
                Origion = new Point(VTagGrid.Width - 16, _perLength * i + TagOffSet),
                TextHorizonAlignment = HorizontalAlignment.Right
            };
            VTagGrid.Children.Add(tag);
        }
    }

    private void CreateVCoordinateLineAndXTag(double width, int numberOfLine, double ratio)
    {
        var lineStyle = (Style)Resources["VLineStyle"];
        _perLength = (width - TagOffSet * 2) / (numberOfLine - 1);
        // For bar charts the zero axis is the first, leftmost line at the tag offset.
        _lineOffSet = TagOffSet;
        for (var i = 0; i < numberOfLine; i++)
        {
            var border = new Border { Style = lineStyle, Margin = new Thickness(TagOffSet + _perLength * i, 0, 0, 0) };
            if (i == 0)
            {
                border.BorderThickness = new Thickness(2, 0, 0, 0);
                border.BorderBrush = BrushCreator.GetOrCreate("#FF999999");
                // Shifted 2 px left so the 2 px border ends exactly at the gridline position
                // instead of starting there.
                border.Margin = new Thickness(border.Margin.Left - 2, 0, 0, 0);
                border.Width = 2;
            }

            LineGrid.Children.Add(border);
            var tag = new ChartTextBlock
            { Text = $"{ratio * i}", Origion = new Point(TagOffSet + _perLength * i, HTagGrid.Height / 2) };
            HTagGrid.Children.Add(tag);
        }
    }

    private void UpdateCoordinateTag(double tempValue, List<string> xTitles, Action<ChartTextBlock, string, double> action)
    {
        var rectCount = xTitles.Count;
        // Stacked and line charts draw one item per category; grouped bars use one item per value
        // of the first series, and an empty data list makes First throw.
        var itemCountInGroup = _type.IsStack() || _type == Charts.Line ? 1 : _data.First().Values.Count;
        var tempScale = _groupInterstice / (itemCountInGroup + (itemCountInGroup - 1) * _itemInterstice); //小组柱宽度与小组总長度之比
        var sectionLength = ChartService.GetChartItemWidth(rectCount, rectCount, (0, tempScale), tempValue);
        var itemWidth = sectionLength * tempScale;
        var tags = _type.IsBar()
            ? VTagGrid.Children.OfType<ChartTextBlock>().ToList()
            : HTagGrid.Children.OfType<ChartTextBlock>().ToList();
        var hasTags = tags.Any();
        for (var i = 0; i < rectCount; i++)
        {
            // Example: sectionLength 100 and itemWidth 50 put labels at 100, 250, 400 and so on
            // along the category axis.
            var temp = itemWidth * (i + 1) + sectionLength * i + sectionLength / 2;
            // On the first build the category grid is still empty, so new labels are created; on
            // later calls the existing labels are reused by index.
            var tag = hasTags ? tags[i] : new ChartTextBlock();
            action(tag, xTitles[i], temp);
        }
    }

    private void CreateDataItems(List<ChartData> datas, Size itemArea, List<Brush> materials, Charts type)
    {
        var isBar = type.IsBar();
        var info = new ChartItemInfo
        {
            ItemPosition2D = isBar ? new Point(_lineOffSet, 0) : new Point(0, _lineOffSet),
            ItemWidth = isBar ? itemArea.Height : itemArea.Width,
            PerLength = _perLength,
            Ratio = _ratio,
            InterticeScale = (_itemInterstice, _groupInterstice)
        };
        // The generator is kept so later resizes, recolouring and gap changes can update the same
        // items.
        _item = ChartFactory.CreateChart2DItemGenerator(type);
        _item.CreateChartItem(datas, info, materials).ForEach(item => ItemGrid.Children.Add(item));
    }

    private double GetMaxDataValue(List<ChartData> datas, Charts type)
    {
        if (!type.IsStack())
            return datas.Aggregate(0d, (current, data) => data.Values.Concat(new[] { current }).Max());
        // Stacked charts scale to the tallest stack, so each series is summed; an empty list makes
        // Max throw.
        return datas.Select(x => x.Values.Sum()).Max();
    }

    public void SetMaterials(List<Brush> materials)
    {
        _materials = materials;
        if (_type == Charts.Line)
        {
            var linePaths = ItemGrid.Children.OfType<LinePath>().ToList();
            // The i-th line path gets material i, following the order in which the series were
            // added.
            for (var i = 0; i < linePaths.Count; i++)
            {
                var brush = MaterialService.GetBrushFromMaterial(materials, i);
                linePaths[i].Stroke = brush;
            }
        }
        else
        {
            // Each group Grid is recoloured by the position of its rectangles, so the same series
            // position has the same colour in every group.
            foreach (var rects in ItemGrid.Children.OfType<Grid>().ToList().Select(x => x.Children.OfType<Rectangle>().ToList()).ToList())
                for (var i = 0; i < rects.Count; i++)
                {
                    var brush = MaterialService.GetBrushFromMaterial(materials, i);
                    rects[i].Fill = brush;
                }
        }
    }

    public void SetInterstice(double itemInterstice, double groupInterstice)
    {
        // Line charts have no gaps to change, so nothing is touched.
        if (_type == Charts.Line) return;
        var size = new Size(ItemGrid.Width, ItemGrid.Height);
        _itemInterstice = itemInterstice;
        _groupInterstice = groupInterstice;
        ((RectChart2DItem)_item).SetInterstice(itemInterstice, groupInterstice, size);
        // Category labels depend on the same interstice values, so they are moved after the items.
        UpdateCoordinateTagWhenSizeChanged(size);
    }

    public void ResizeCoordinate(Size size)
    {
        Width = size.Width;
        Height = size.Height;
        var chartSize = GetChartSize(size);
        ItemGrid.Width = chartSize.Width;
        ItemGrid.Height = chartSize.Height;
        // Recomputes _perLength and _lineOffSet first; the info built below depends on the new
        // values.
        ResizeCoordinateLine(chartSize);
        var temp = new Point(_type.IsBar() ? _lineOffSet : 0, _type.IsBar() ? 0 : _lineOffSet);
        var info = new ChartItemInfo
        {
            PerLength = _perLength,
            Ratio = _ratio,
            ItemPosition2D = temp,
            ItemWidth = _type.IsBar() ? chartSize.Height : chartSize.Width
        };
        if (_type == Charts.Line)
            UpdateCoordinateTagWhenSizeChanged(chartSize);
        else
            SetInterstice(_itemInterstice, _groupInterstice);
        // The items are updated last, with the fresh spacing and axis position.
        _item.UpdateChartWithChartItemInfo(info);
    }

    private void ResizeCoordinateLine(Size chartSize)
    {
        var lines = LineGrid.Children.OfType<Border>().ToList();
        // Picks the value-axis labels, which sit in the opposite grid from the category labels
        // that UpdateCoordinateTag moves.
        var tags = _type.IsBar()
            ? HTagGrid.Children.OfType<ChartTextBlock>().ToList()
            : VTagGrid.Children.OfType<ChartTextBlock>().ToList();
        if (_type.IsBar())
        {
            _perLength = (chartSize.Width - TagOffSet * 2) / (NumberOfLine - 1);
            _lineOffSet = TagOffSet;
            for (var i = 0; i < NumberOfLine; i++)
            {
                lines[i].Margin = new Thickness(TagOffSet + _perLength * i, 0, 0, 0);
                tags[i].SetOrigion(new Point(TagOffSet + _perLength * i, HTagGrid.Height / 2));
            }
        }
        else
        {
            _perLength = (chartSize.Height - TagOffSet * 2) / (NumberOfLine - 1);
            for (var i = 0; i < NumberOfLine; i++)
            {
                // Tracks the baseline at the bottom line, as in the vertical build.
                if (i == NumberOfLine - 1) _lineOffSet = TagOffSet + _perLength * i;
                lines[i].Margin = new Thickness(0, TagOffSet + _perLength * i, 0, 0);
                tags[i].SetOrigion(new Point(VTagGrid.Width - 16, _perLength * i + TagOffSet));
            }
        }
    }

    private void UpdateCoordinateTagWhenSizeChanged(Size chartSize)
    {
        var length = _type.IsBar() ? chartSize.Height : chartSize.Width;
        UpdateCoordinateTag(length, _xTitles, (tag, t, temp) =>
        {
            // Only the coordinate along the category axis changes; the other coordinate of each
            // label is kept.
            tag.SetOrigion(_type.IsBar() ? new Point(tag.Origion.X, temp) : new Point(temp, tag.Origion.Y));
        });
    }

    public List<ChartTextBlock> GetAllTags()
    {
        var list = VTagGrid.Children.OfType<ChartTextBlock>().ToList();
        list.AddRange(HTagGrid.Children.OfType<ChartTextBlock>());
        // Data value labels come from the item generator, after the axis labels.
        list.AddRange(DataTags);
        return list;
    }

    private void ClearChartItem()
    {
        // All four grids are emptied so that the rebuild starts with no labels and
        // UpdateCoordinateTag creates fresh ones.
        VTagGrid.Children.Clear();
        LineGrid.Children.Clear();
        ItemGrid.Children.Clear();
        HTagGrid.Children.Clear();
    }

    public void UpdateChartData(List<ChartData> datas, List<string> xTitles)
    {
        ClearChartItem();
        var size = new Size(Width, Height);
        // Rebuilds at the control's current Width and Height with the stored chart type and
        // materials.
        CreateCoordinate(datas, _type, size, _materials, xTitles);
    }

    public static void WidthRatioChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
    {
        var c = (Coordinate2DSystem)sender;
        // Example: WidthRatio 0.5 with an ItemGrid width of 600 leaves the left 300 px visible.
        var tempWidth = c.WidthRatio * c.ItemGrid.Width;
        var rect = new RectangleGeometry(
            new Rect(new Point(0, -(c.Height - c.ItemGrid.Height)), new Size(tempWidth, c.Height)));
        // Near 1 the clip is removed entirely rather than kept at full width.
        if (Math.Abs(c.WidthRatio - 1) < 0.01)
        {
            c.ItemGrid.Clip = null;
            return;
        }

        c.ItemGrid.Clip = rect;
        //保证过场动画后一直能显示
        if (c.ItemGrid.Visibility == Visibility.Collapsed) c.ItemGrid.Visibility = Visibility.Visible;
    }

    #endregion
}
