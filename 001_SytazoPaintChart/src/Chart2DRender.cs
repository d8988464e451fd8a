/*
 * Hosts one chart in a WPF Grid and forwards styling, resizing, data and texture changes to it.
 * CreateChart builds either a PieChart or a Coordinate2DSystem, depending on the chart type.
 * Afterwards every property and method finds that single child again with an OfType lookup. GetPie
 * and GetCoordinate throw InvalidOperationException when the other kind is present. ChartLoaded is
 * raised once on the first Loaded event, and again after each non-pie data update.
 * ChartResizeStarted is raised when the coordinate system changes size after the control has
 * loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 二维图表的渲染器
    /// </summary>
    public class Chart2DRender : UserControl, IChartRender
    {
        /// <summary>
        /// 整个图表的基grid
        /// </summary>
        private readonly Grid ChartGrid;

        /// <summary>
        /// 图表数值标签的显示情况
        /// </summary>
        private Visibility dataTagVisibility;


        /// <summary>
        /// Gap ratio between items inside a group. It is handed to Coordinate2DSystem at creation
        /// and through SetInterstice, and CreateChart forces it to 0 for line charts.
        /// </summary>
        private double itemIntersticeScale = 0.2;

        /// <summary>
        /// Gap ratio between groups. It is always sent to the child together with the item ratio,
        /// so the child gets the current pair.
        /// </summary>
        private double groupIntersticeScale = 1.2;

        /// <summary>
        /// Color and opacity are kept in separate fields because each setter rebuilds the
        /// background brush from both of them.
        /// </summary>
        private Color backgroundColor = Colors.Transparent;

        private double backgroundOpacity = 1;

        /// <summary>
        /// 表示是否加载完成
        /// </summary>
        public event EventHandler? ChartLoaded;

        /// <summary>
        /// 图表的尺寸发生变化
        /// </summary>
        public event EventHandler? ChartResizeStarted;

        /// <summary>
        /// 图表类型
        /// </summary>
        private readonly Charts chartType;

        /// <summary>
        /// 初始化大小
        /// </summary>
        private Size initSize;

        /// <summary>
        /// 第一次加载图表
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="type"></param>
        /// <param name="size"></param>
        /// <param name="materials"></param>
        /// <param name="xTitles"></param>
        /// <param name="animationVisible"></param>
        public Chart2DRender(List<ChartData> datas, Charts type, Size size, List<Brush?> materials, List<string> xTitles, bool animationVisible = true)
        {
            // The Grid is the control's content and the only container for the chart; CreateChart
            // clears it and adds exactly one child.
            Content = ChartGrid = new Grid();
            // This must be assigned before CreateChart runs, because the interstice setters it
            // calls read chartType.
            chartType = type;
            Width = size.Width;
            Height = size.Height;
            // Kept for UpdateChartBounds, which centers a pie relative to this first size.
            initSize = size;
            CreateChart(datas, type, size, materials, xTitles, animationVisible);
            Loaded += Chart2DRender_Loaded;
        }

        /// <summary>
        /// 控制数值标签的显示
        /// </summary>
        public Visibility DataTagVisibility
        {
            get => dataTagVisibility;
            set
            {
                // The value is stored even when no matching child exists; the null-conditional
                // call then skips the update.
                dataTagVisibility = value;
                if (chartType.IsPie())
                {
                    ChartGrid.Children.OfType<PieChart>().FirstOrDefault()?.TagBlocks.ForEach(x => x.Visibility = value);
                }
                else
                {
                    ChartGrid.Children.OfType<Coordinate2DSystem>().FirstOrDefault()?.DataTags.ForEach(x => x.Visibility = value);
                }
            }
        }

        /// <summary>
        /// 柱形之间缝隙的比例
        /// </summary>
        public double ItemIntersticeScale
        {
            get => itemIntersticeScale;
            set
            {
                itemIntersticeScale = value;
                // Pie and line charts only store the ratio, since they have no gaps to lay out.
                if (chartType.IsPie() || chartType == Charts.Line)
                {
                    return;
                }
                ChartGrid.Children.OfType<Coordinate2DSystem>().FirstOrDefault()?.SetInterstice(itemIntersticeScale, groupIntersticeScale);
            }
        }

        /// <summary>
        /// 组与组之间的缝隙比例
        /// </summary>
        public double GroupIntersticeScale
        {
            get => groupIntersticeScale;
            set
            {
                groupIntersticeScale = value;
                if (chartType.IsPie() || chartType == Charts.Line)
                {
                    return;
                }
                ChartGrid.Children.OfType<Coordinate2DSystem>().FirstOrDefault()?.SetInterstice(itemIntersticeScale, groupIntersticeScale);
            }
        }

        /// <summary>
        /// 标签文字颜色
        /// </summary>
        public Brush TextForeground
        {
            get
            {
                if (chartType.IsPie())
                {
                    // The getter reads only the first tag. LINQ First throws
                    // InvalidOperationException when there are no tags.
                    return GetPie().TagBlocks.First().Foreground;
                }

                return GetCoordinate().DataTags.First().Foreground;
            }
            set
            {
                // For coordinate charts the setter also recolors the axis tags, although the
                // getter reads only the data tags. Each tag is refreshed after the change.
                var brushes = new List<ChartTextBlock>();
                if (chartType.IsPie())
                {
                    var pie = GetPie();
                    brushes.AddRange(pie.TagBlocks);
                }
                else
                {
                    var coordinate = GetCoordinate();
                    brushes.AddRange(coordinate.DataTags);
                    brushes.AddRange(coordinate.CoordinateTags);
                }

                brushes.ForEach(x =>
                {
                    x.Foreground = value;
                    x.RefreshVisual();
                });
            }
        }

        /// <summary>
        /// 标签的大小
        /// </summary>
        public double TextFontSize
        {
            get => chartType.IsPie()
                ? GetPie().TagBlocks.First().FontSize
                : GetCoordinate().DataTags.First().FontSize;
            set
            {
                var textBlocks = new List<ChartTextBlock>();
                if (chartType.IsPie())
                {
                    var pie = GetPie();
                    textBlocks.AddRange(pie.TagBlocks);
                }
                else
                {
                    var coordinate = GetCoordinate();
                    textBlocks.AddRange(coordinate.DataTags);
                    textBlocks.AddRange(coordinate.CoordinateTags);
                }

                textBlocks.ForEach(x =>
                {
                    x.FontSize = value;
                    x.RefreshVisual();
                });
            }
        }

        /// <summary>
        /// 背景色
        /// </summary>
        public Color BackgroundColor
        {
            get => backgroundColor;
            set
            {
                // The new brush uses the current opacity, so changing the color keeps the
                // transparency.
                ChartGrid.Background = new SolidColorBrush(value)
                {
                    Opacity = BackgroundOpacity
                };
                backgroundColor = value;
            }
        }

        /// <summary>
        /// 背景透明度
        /// </summary>
        public double BackgroundOpacity
        {
            get => backgroundOpacity;
            set
            {
                // The brush is rebuilt from the stored color, so opacity and color stay
                // independent.
                ChartGrid.Background = new SolidColorBrush(BackgroundColor)
                {
                    Opacity = value
                };
                backgroundOpacity = value;
            }
        }

        /// <summary>
        /// 坐标系颜色
        /// </summary>
        public SolidColorBrush? CoordinateBrush
        {
            // A pie has no axes, so the getter returns null and the setter does nothing.
            get => chartType.IsPie() ? null : GetCoordinate().CoordinateBrush;
            set
            {
                if (chartType.IsPie())
                    return;
                GetCoordinate().CoordinateBrush = value;
            }
        }

        /// <summary>
        /// 加载完成
        /// </summary>
        private void Chart2DRender_Loaded(object sender, RoutedEventArgs e)
        {
            //这里只会有一次，为了合并数据不一样的问题
            Loaded -= Chart2DRender_Loaded;
            // The handler detaches itself before raising the event, so this path fires only once
            // per control.
            ChartLoaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// 创建图表
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="type"></param>
        /// <param name="size"></param>
        /// <param name="materials"></param>
        /// <param name="xTitles"></param>
        /// <param name="animationVisible"></param>
        private void CreateChart(List<ChartData> datas, Charts type, Size size, List<Brush?> materials, List<string> xTitles,
            bool animationVisible)
        {
            // Clearing first keeps at most one chart child, which is what the OfType lookups rely
            // on.
            ChartGrid.Children.Clear();
            if (type.IsPie())
            {
                var pie = new PieChart(datas, size, materials, animationVisible);
                ChartGrid.Children.Add(pie);
                return;
            }

            // Titles are required only for coordinate charts; the pie branch has already returned
            // before this check.
            if (xTitles == null)
            {
                throw new ArgumentNullException(nameof(xTitles));
            }

            if (type == Charts.Line)
            {
                // The setters return early for Line, so only the fields change. Both zeros then
                // reach the Coordinate2DSystem constructor.
                ItemIntersticeScale = 0;
                GroupIntersticeScale = 0;
            }

            var coordinate = new Coordinate2DSystem(datas, type, size, materials, xTitles, ItemIntersticeScale, GroupIntersticeScale)
            {
                AnimationVisible = animationVisible,
                VerticalAlignment = VerticalAlignment.Top,
                HorizontalAlignment = HorizontalAlignment.Left
            };

            // The event is raised only once the control is loaded, so the initial layout sizing
            // does not fire it. The event args passed are null.
            coordinate.SizeChanged += (s, e) =>
            {
                if (IsLoaded)
                {
                    ChartResizeStarted?.Invoke(this, null);
                }
            };

            ChartGrid.Children.Add(coordinate);

        }

        /// <summary>
        /// 调整图表缩放
        /// </summary>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        public void ResizeChart(double scaleX, double scaleY)
        {
            //完整图标的大小
            var targetSize = new Size(Width * scaleX, Height * scaleY); //调整的完整大小
            // The coordinate system may be smaller than the whole control, because the extra space
            // holds tags. That difference is kept at a constant absolute size. Example: 400x300
            // scaled by 1.5 and 2 gives 600x600. With the coordinate at 350x260 the offset is
            // 50x40, so the coordinate is resized to 550x560.
            var srcSize = new Size(Width, Height); //调整之前的大小
            Width = targetSize.Width;
            Height = targetSize.Height;
            if (chartType.IsPie())
            {
                var pie = GetPie();
                // A pie takes the full target size.
                pie.ResizePie(targetSize);
            }
            else
            {
                var coordinateSystem2D = GetCoordinate();
                var current = new Size(coordinateSystem2D.Width, coordinateSystem2D.Height);
                var offset = new Size(srcSize.Width - current.Width, srcSize.Height - current.Height);
                var scale = new Size(targetSize.Width - offset.Width, targetSize.Height - offset.Height);
                coordinateSystem2D.ResizeCoordinate(scale);
            }
        }

        /// <summary>
        /// 手动更新图表的Size
        /// </summary>
        public Rect UpdateChartBounds()
        {
            if (chartType.IsPie())
            {
                var pie = GetPie();
                var pieSize = new Size(pie.PieGrid.Width, pie.PieGrid.Height);
                // This offset centers the pie within the first size. Example: an initial 400x300
                // with a 200x200 pie gives an offset of (100, 50).
                var offset = new Point((initSize.Width - pieSize.Width) / 2, (initSize.Height - pieSize.Height) / 2);
                Width = pieSize.Width;
                Height = pieSize.Height;
                return new Rect(offset, pieSize);
            }
            else
            {
                var coordinate = GetCoordinate();
                // Collects the top-left and bottom-right corners of every tag in the coordinate
                // system's space. Tags may lie outside the axes, including at negative positions.
                var locations = coordinate.GetAllTags().SelectMany(x => new[]
                {
                    x.TranslatePoint(x.LeftTop, coordinate),
                    x.TranslatePoint(new Point(x.LeftTop.X + x.ContentSize.Width, x.LeftTop.Y + x.ContentSize.Height),
                        coordinate)
                }).ToList();
                var chartRect = new Rect(new Point(0, 0), new Size(coordinate.Width, coordinate.Height));
                // Rect is a struct, but the lambda captures the local variable, so each Union
                // grows chartRect itself. Example: a 300x200 chart with a tag corner at (-30, -10)
                // becomes a rect at (-30, -10) with size 330x210.
                locations.ForEach(x => chartRect.Union(x));
                Width = chartRect.Width;
                Height = chartRect.Height;
                // A negative-left or negative-top rect gives a positive margin here. In the
                // example above the margin is (30, 10), which shifts the axes so that every tag
                // sits at a non-negative position inside the control.
                coordinate.Margin = new Thickness(-chartRect.Left, -chartRect.Top, 0, 0);
                return chartRect;
            }
        }

        /// <summary>
        /// 获取图表的坐标系
        /// </summary>
        /// <returns></returns>
        private Coordinate2DSystem GetCoordinate()
        {
            // Throws when the chart was built as a pie, so callers must check the chart type
            // first.
            var coordinate = ChartGrid.Children.OfType<Coordinate2DSystem>().FirstOrDefault();
            if (coordinate == null)
            {
                throw new InvalidOperationException("无法获取正确的图表类型");
            }

            return coordinate;
        }

        /// <summary>
        /// 获取图表的饼漏
        /// </summary>
        /// <returns></returns>
        private PieChart GetPie()
        {
            // Throws when the chart was built as a coordinate chart.
            var pie = ChartGrid.Children.OfType<PieChart>().FirstOrDefault();
            if (pie == null)
            {
                throw new InvalidOperationException("无法获取正确的图表类型");
            }

            return pie;
        }

        /// <summary>
        /// 设置纹理
        /// </summary>
        /// <param name="materials"></param>
        public void SetMaterials(List<Brush?> materials)
        {
            // Textures go to whichever child exists; the brush list is passed through unchanged.
            if (chartType.IsPie())
            {
                var pie = GetPie();
                pie.SetMaterials(materials);
            }
            else
            {
                var coordinate = GetCoordinate();
                coordinate.SetMaterials(materials);
            }
        }

        /// <summary>
        /// 第一次加载之后更新Data数据
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="xTitles"></param>
        /// <param name="initSize"></param>
        public void UpdateData(List<ChartData> datas, List<string> xTitles, Size initSize)
        {
            // Only the coordinate branch raises ChartLoaded again after updating, with null event
            // args. A pie update raises nothing.
            if (chartType.IsPie())
            {
                var pie = GetPie();
                pie.UpdatePieDatas(datas);
            }
            else
            {
                var coordinate = GetCoordinate();
                coordinate.UpdateChartData(datas, xTitles);
                ChartLoaded?.Invoke(this, null);
            }
        }
    }
}
