/*
 * Builds a HelixToolkit 3D chart from a list of series. A Coordinate3DSystem is created first from
 * the largest value, and its Ratio and PerLength then scale the series items that CreateItems lays
 * out for histogram, stacked histogram, line, bar or stacked bar types. The plot size starts at 22
 * by 8 scene units, scaled by the control size against a 892 by 402 design size; Resize scales it
 * again and rebuilds the whole model. Axis labels and series or x titles collect in
 * CoordinateTags, and each item's value labels collect in DataTags. The axis colour and the
 * materials can be changed afterwards without a rebuild, by editing the visuals already in the
 * tree.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Sytazo.Linq;
using HelixToolkit.Wpf;

namespace Sytazo.Paint.Chart {
    /// <summary>
    /// 3维坐标系图形
    /// </summary>
    public class CoordinateChart3D : IChartModel {
        private readonly Charts _type;
        /// <summary>
        /// Brushes handed to every chart item, which picks one through MaterialService by box index
        /// or by series index; SetMaterials replaces the list, so later rebuilds use the new
        /// brushes.
        /// </summary>
        private List<Brush> _materials;
        /// <summary>
        /// Items of the latest build; each Create*Items method replaces the list, and
        /// CreateChart3DModel and SetMaterials read it afterwards.
        /// </summary>
        private List<Chart3DItem> _charItems;
        private readonly List<ChartData> _datas;
        private readonly List<string> _xTitles;
        /// <summary>
        /// Axis system of the latest build; CoordinateColor reads and edits its LinesVisual3D
        /// children.
        /// </summary>
        private Coordinate3DSystem _coordinate3DSystem;
        /// <summary>
        /// True while the axis lines are out of the visual tree because a colour with zero alpha
        /// was set.
        /// </summary>
        private bool _isColorWhite;

        /// <summary>
        /// 生成的图形
        /// </summary>
        public ModelVisual3D Model { get; set; }

        /// <summary>
        /// 坐标系的标签
        /// </summary>
        public List<TagDetail> CoordinateTags { get; set; }

        /// <summary>
        /// 数据的标签
        /// </summary>
        public List<TagDetail> DataTags { get; set; }

        /// <summary>
        /// 坐标系颜色
        /// </summary>
        /// <returns></returns>
        public Color CoordinateColor {
            // In the zero-alpha state the lines are gone, so Transparent is reported; otherwise
            // the first axis line's colour stands for all of them.
            get {
                if (_isColorWhite) {
                    return Colors.Transparent;
                } else {
                    return _coordinate3DSystem.Model.Children.OfType<LinesVisual3D>().First().Color;
                }
            }
            set {
                var lines = _coordinate3DSystem.Model.Children.OfType<LinesVisual3D>();
                // Only alpha decides: any colour with alpha above zero keeps or restores the
                // lines, and alpha zero takes them out instead of drawing invisible lines.
                if (value.A > 0) {
                    //如果颜色不为白色，且此前除去坐标轴了
                    if (_isColorWhite) {
                        //先添加坐标轴再设置颜色
                        _coordinate3DSystem.AddLinesBackToVisualTree();
                        _isColorWhite = false;
                    }
                    // The query in lines runs only here, so it sees the children as they stand
                    // after any re-add above.
                    lines.ForEach(x => x.Color = value);
                } else {
                    //当颜色设置为白色时，直接删除坐标轴
                    _coordinate3DSystem.RemoveAllLineFromVisualTree();
                    _isColorWhite = true;
                }
            }
        }

        /// <summary>
        /// 坐标系的宽度
        /// </summary>
        public double WidthOfSystem = 22;
        /// <summary>
        /// 坐标系的高度
        /// </summary>
        public double HeightOfSystem = 8;

        /// <summary>
        /// 设计稿尺寸
        /// </summary>
        private readonly Size _resourceSize = new Size(892, 402);

        /// <summary>
        /// Scales the design-size plot to the control before building. Example: size 1784 by 804
        /// gives WidthOfSystem 1784 / 892 * 22 = 44 and HeightOfSystem 804 / 402 * 8 = 16.
        /// </summary>
        public CoordinateChart3D(List<ChartData> datas, Charts type, List<Brush> materials, List<string> xTitles, Size size, SolidColorBrush coordinateBrush) {
            _datas = datas;
            _materials = materials;
            _type = type;
            _xTitles = xTitles;
            WidthOfSystem = size.Width / _resourceSize.Width * WidthOfSystem;
            HeightOfSystem = size.Height / _resourceSize.Height * HeightOfSystem;
            Model = new ModelVisual3D();
            CreateChart3DModel(datas, type, xTitles, coordinateBrush);
        }

        /// <summary>
        /// 根据数据集合，图形类型，创造3维直角坐标系
        /// </summary>
        /// <param name="datas">数据集合</param>
        /// <param name="type">图形类型</param>
        /// <param name="coordinateBrush">坐标轴颜色</param>
        /// <param name="xTitles">X坐标集合</param>
        private void CreateChart3DModel(List<ChartData> datas, Charts type, List<string> xTitles, SolidColorBrush coordinateBrush) {
            // Both tag lists are new objects on each build, so a Resize does not duplicate labels.
            CoordinateTags = new List<TagDetail>();
            DataTags = new List<TagDetail>();
            // The axis system must exist before the items, because its Ratio and PerLength turn
            // values into heights.
            var data = GetMaxData(datas, type);
            Coordinate3DSystem coordinate3DSystem = new Coordinate3DSystem(data, !type.IsBar(), WidthOfSystem, HeightOfSystem, coordinateBrush);
            _coordinate3DSystem = coordinate3DSystem;
            Model.Children.Add(coordinate3DSystem.Model);
            //把坐标系类的标签加入图形的标签集合中。
            CoordinateTags.AddRange(coordinate3DSystem.TagDetails);
            // CreateItems also appends title or x-axis labels to CoordinateTags through
            // AddTagDetail and fills _charItems, which the next line reads.
            var item = CreateItems(datas, coordinate3DSystem.Ratio, coordinate3DSystem.PerLength, type, xTitles);
            Model.Children.Add(item);
            _charItems.ForEach(x => DataTags.AddRange(x.GetDataTagDetails()));
        }

        /// <summary>
        /// 设置控件宽高
        /// <para>由于坐标图的宽高是设计稿的像素信息，需要根据控件实际的宽高，比例发生改变，以适应窗口</para>
        /// </summary>
        /// <param name="xScale">X比例</param>
        /// <param name="yScale">y比例</param>
        /// <param name="coordinateBrush"></param>
        public void Resize(double xScale, double yScale, SolidColorBrush coordinateBrush) {
            // Scales compound: each call multiplies the current size, so factors are relative to
            // the last size, not the design size. Example: width 22 with xScale 2 and then 1.5
            // ends at 66.
            WidthOfSystem = xScale * WidthOfSystem;
            HeightOfSystem = yScale * HeightOfSystem;
            // Everything is discarded and rebuilt from the stored data, type and titles; materials
            // come from _materials, so brushes set by SetMaterials carry over.
            Model.Children.Clear();
            // A new axis system is built below, so the flag no longer describes anything and is
            // cleared.
            _isColorWhite = false;
            CreateChart3DModel(_datas, _type, _xTitles, coordinateBrush);
        }

        /// <summary>
        /// 创造柱状的图形
        /// </summary>
        /// <param name="datas">数据集合</param>
        /// <param name="ratio">坐标系跟数值的比例</param>
        /// <param name="per">单位长度</param>
        /// <param name="type">图形类型</param>
        /// <param name="xTitles">X坐标的单位</param>
        /// <returns></returns>
        private ModelVisual3D CreateItems(List<ChartData> datas, double ratio, double per, Charts type, List<string> xTitles) {
            // Both histogram kinds share one layout; the type-specific drawing is left to
            // Chart3DItem, which receives _type.
            if (type == Charts.Histogram || type == Charts.StackHistogram) {
                return CreateHitgramItems(datas, ratio, per);
            }
            if (type == Charts.Line) {
                return CreateLineItems(datas, ratio, per, xTitles);
            }
            if (type == Charts.Bar || type == Charts.StackBar) {
                return CreateBarItems(datas, ratio, per);
            }
            // Any other chart type yields null.
            return null;
        }

        /// <summary>
        /// 创建柱形图
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="ratio">坐标系跟数值的比例</param>
        /// <param name="per">单位长度</param>
        private ModelVisual3D CreateHitgramItems(List<ChartData> datas, double ratio, double per) {
            ModelVisual3D model = new ModelVisual3D();
            _charItems = new List<Chart3DItem>();

            //每一个图形的宽度
            int aCount = datas.Count;
            // Series share the plot width with a 0.4 gap before, between and after them. Example:
            // WidthOfSystem 22 and 2 series give (22 - 0.4 * 3) / 2 = 10.4 each.
            double width = (WidthOfSystem - 0.4 * (aCount + 1)) / aCount;
            //原点坐标
            //以最左边的柱子的最左边为起点
            var position = new Point3D(0, 0, -HeightOfSystem / 2);
            //第一个坐标点的x坐标
            double posefirst = position.X + (aCount / 2.0) * width + (aCount / 2.0 - 0.5) * 0.4;  //正负的不一样，需要设置不同的间隔。
            //创造每个图形，并添加到创造的model里
            for (int i = 0; i < aCount; i++) {
                //根据数量的奇偶以及土图的创造顺序（从前到后）来更新图形位置, 
                double x = posefirst - (i + 0.5) * width - i * 0.4;
                // posefirst makes the group symmetric around x = 0, and x walks down from the
                // positive end by one width plus one gap per series. Example with width 10.4 and 2
                // series: posefirst = 10.4 + 0.5 * 0.4 = 10.6, giving centres 10.6 - 5.2 = 5.4 and
                // 10.6 - 15.6 - 0.4 = -5.4.
                ChartItemInfo itemInfo = new ChartItemInfo { PerLength = per, Ratio = ratio, ItemWidth = width, ItemPosition = new Point3D(x, position.Y, position.Z) };
                Chart3DItem chartItem = new Chart3DItem(datas[i], itemInfo, i, _type, _materials);
                _charItems.Add(chartItem);
                model.Children.Add(chartItem.Model);
                // The series title sits at the series centre on the base plane, with a top padding
                // of 20; it goes to CoordinateTags, not DataTags.
                AddTagDetail(datas[i].Title, new Point3D(itemInfo.ItemPosition.X, itemInfo.ItemPosition.Y, itemInfo.ItemPosition.Z),
                    HorizontalAlignment.Center, VerticalAlignment.Top, new Thickness(0, 20, 0, 0));
            }
            return model;
        }

        /// <summary>
        /// 创建折线图
        /// </summary>
        /// <param name="datas">数据集合</param>
        /// <param name="ratio"></param>
        /// <param name="per"></param>
        /// <param name="xTitles">X坐标的标题</param>
        /// <returns></returns>
        private ModelVisual3D CreateLineItems(List<ChartData> datas, double ratio, double per, List<string> xTitles) {
            ModelVisual3D model = new ModelVisual3D();
            _charItems = new List<Chart3DItem>();

            const double pointerWidth = 6d;
            int count = datas.Count;
            // Series sit side by side along Y within a 6-unit band with 0.6 gaps, each mWidth
            // thick, and the thickness is capped at 0.8. Example: 2 series give (6 - 0.6 * 3) / 2
            // = 2.1, which is cut to 0.8.
            double mWidth = (pointerWidth - 0.6 * (count + 1)) / count;
            // The point count comes from the first series alone, so datas must be non-empty and
            // xTitles must hold at least this many entries.
            int itemCount = datas.First().Values.Count;//数据数量

            //--端点--到端点之间的距离
            double pWidth = (WidthOfSystem - 2) / itemCount;
            mWidth = (mWidth > 0.8) ? 0.8 : mWidth;
            //原点坐标

            //坐标系Z方向的一半
            Point3D position = new Point3D(0, 3, -HeightOfSystem / 2);
            // The band is centred on y = 3. With mWidth 0.8 and 2 series, posefirst = 3 + 0.8 +
            // 0.5 * 0.6 = 4.1, so the centres fall at 3.7 and 2.3.
            double posefirst = position.Y + (count / 2.0) * mWidth + (count / 2.0 - 0.5) * 0.6;
            //创造单个数据图形
            for (int i = 0; i < count; i++) {
                double y = posefirst - (i + 0.5) * mWidth - i * 0.6;//更新点的坐标
                                                                    //更新图形信息
                ChartItemInfo itemInfo = new ChartItemInfo {
                    PerLength = per,
                    Ratio = ratio,
                    ItemWidth = mWidth,
                    LineLength = WidthOfSystem - 2,
                    ItemPosition = new Point3D(position.X, y, position.Z)
                };
                // LineLength of WidthOfSystem - 2 equals itemCount * pWidth, so the line visual
                // spaces its points exactly where the x labels are placed below.
                Chart3DItem chartItem = new Chart3DItem(datas[i], itemInfo, i, _type, _materials);
                _charItems.Add(chartItem);
                model.Children.Add(chartItem.Model);
            }
            //创建坐标标签
            double x = position.X + ((itemCount - 1) / 2.0) * pWidth; //第一个标签的x坐标
            // Labels run from x = (itemCount - 1) / 2 * pWidth downwards in steps of pWidth.
            // Example: WidthOfSystem 22 and 5 points give pWidth 4 and labels at 8, 4, 0, -4 and
            // -8.
            int allINdex = count / 2; //中间标签的索引
                                      //中间标签的坐标
            double middleY = posefirst - allINdex * 0.6 - (allINdex + 0.5) * mWidth;
            for (int j = 0; j < itemCount; j++) {
                //字体坐标的x轴的偏移
                double realWidth = x - pWidth * j;
                AddTagDetail(xTitles[j], new Point3D(realWidth, middleY, position.Z),
                    HorizontalAlignment.Center, VerticalAlignment.Top, new Thickness(0, 20, 0, 0));
            }
            return model;
        }

        /// <summary>
        /// 创建柱状图
        /// </summary>
        /// <param name="datas">数据集合</param>
        /// <param name="ratio"></param>
        /// <param name="per"></param>
        private ModelVisual3D CreateBarItems(List<ChartData> datas, double ratio, double per) {
            ModelVisual3D model = new ModelVisual3D();
            _charItems = new List<Chart3DItem>();

            int aCount = datas.Count;
            // Same spacing as the histogram, but across HeightOfSystem and along Z, with the group
            // placed at x = WidthOfSystem / 2.
            double width = (HeightOfSystem - 0.4 * (aCount + 1)) / aCount;
            //原点坐标
            Point3D position = new Point3D(WidthOfSystem / 2, 0, 0);
            double posefirst = position.Z + (aCount / 2.0) * width + (aCount / 2.0 - 0.5) * 0.4;
            for (int i = 0; i < aCount; i++) {
                // Z centres are symmetric around 0 and descend from posefirst, as in
                // CreateHitgramItems.
                double z = posefirst - (i + 0.5) * width - i * 0.4;
                ChartItemInfo itemInfo = new ChartItemInfo { PerLength = per, Ratio = ratio, ItemWidth = width, ItemPosition = new Point3D(position.X, position.Y, z) };
                Chart3DItem chartItem = new Chart3DItem(datas[i], itemInfo, i, _type, _materials);
                _charItems.Add(chartItem);
                model.Children.Add(chartItem.Model);
                // The title is nudged 0.5 along +X from the series position and right-aligned,
                // with a negative left padding.
                AddTagDetail(datas[i].Title, new Point3D(itemInfo.ItemPosition.X + 0.5, itemInfo.ItemPosition.Y, itemInfo.ItemPosition.Z),
                    HorizontalAlignment.Right, VerticalAlignment.Center, new Thickness(-10, 0, 0, 0));
            }
            return model;
        }

        /// <summary>
        /// 根据数据集合和图表类型获取最大的数值
        /// </summary>
        /// <param name="datas">数据集合</param>
        /// <param name="type">图像类型</param>
        /// <returns></returns>
        private double GetMaxData(List<ChartData> datas, Charts type) {
            if (type.IsStack()) {
                // Stacked charts need the tallest total. The extra double.MinValue keeps Max from
                // failing on an empty list, which then yields double.MinValue. Example: series {2,
                // 3} and {4} give 5.
                return datas.Select(data => data.Values.Sum()).Concat(new[] { double.MinValue }).Max();
            }
            // Other charts take the largest single value, seeded with 0, so the result is never
            // below 0. Example: {3, -2} and {5} give 5; all-negative values give 0.
            return datas.Aggregate(0d, (current, tabelData) => tabelData.Values.Concat(new[] { current }).Max());
        }

        /// <summary>
        /// 添加图形标签
        /// </summary>
        /// <param name="text">文案</param>
        /// <param name="position">位置</param>
        /// <param name="hAlignment">水平位置</param>
        /// <param name="vAlignment">垂直位置</param>
        /// <param name="padding">边缘</param>
        private void AddTagDetail(string text, Point3D position, HorizontalAlignment hAlignment, VerticalAlignment vAlignment, Thickness padding) {
            // Every label added this way uses font size 16 and lands in CoordinateTags.
            var tagDetail = new TagDetail { Text = text, Position = position, HorizontalAlignment = hAlignment, VerticalAlignment = vAlignment, Padding = padding, FontSize = 16 };
            CoordinateTags.Add(tagDetail);
        }

        /// <summary>
        /// 设置材质
        /// </summary>
        /// <param name="materials"></param>
        public void SetMaterials(List<Brush> materials) {
            _materials = materials;
            // Only the existing models are recoloured and nothing is rebuilt, so _charItems must
            // come from a previous build.
            List<ModelVisual3D> itemModelVisual3Ds = _charItems.Select(x => x.Model).ToList();
            //折线图的情况下
            if (_type == Charts.Line) {
                // Line charts colour each series by its series index i, the same choice
                // LineChartItem makes at build time.
                for (int i = 0; i < itemModelVisual3Ds.Count; i++) {
                    var material = MaterialService.GetBrushFromMaterial(materials, i).ToMaterial();
                    // Only the first LineChartItemVisual3D child is recoloured; an item without
                    // one is skipped.
                    var visualModel = itemModelVisual3Ds[i].Children.OfType<LineChartItemVisual3D>().FirstOrDefault();
                    if (visualModel is not null) {
                        visualModel.Material = material;
                    }
                }
            } else {
                // Box charts colour by box index j, restarting at 0 in every series as the cube
                // items do at build time, so the same value position shares a colour across
                // series.
                foreach (var itemModelVisual3D in itemModelVisual3Ds) {
                    List<ChartBoxVisual3D> boxModels = itemModelVisual3D.Children.OfType<ChartBoxVisual3D>().ToList();
                    for (int j = 0; j < boxModels.Count; j++) {
                        var material = MaterialService.GetBrushFromMaterial(materials, j).ToMaterial();
                        boxModels[j].Material = material;
                    }
                }
            }
        }
    }
}
