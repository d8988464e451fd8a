using HelixToolkit.Wpf;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// 3D图表中的坐标系
    /// </summary>
    public class Coordinate3DSystem
    {
        //模型视图
        private ModelVisual3D _model;
        /// <summary>
        /// 线的数量
        /// </summary>
        private const int _lineNum = 5;
        //每一个单位在图上对应的长度
        private double _perLength;

        /// <summary>
        /// 线的偏移量（线并不能正好在坐标轴上，需要偏离一点）
        /// </summary>
        public const double LineOffset = 1;

        /// <summary>
        /// 坐标系上面的线的 Y 坐标
        /// </summary>
        public const int SystemLineY = -1;

        //比列
        private double _ratio;

        //坐标系上面的标签
        private List<TagDetail> _lineTagDetails;

        //最高柱子的数据
        private double _maxDetailData;

        //是否竖直方向的系统
        private readonly bool _isVertical;

        //坐标系的颜色
        private readonly SolidColorBrush _coordinateBrush;

        //图表的有效宽度和高度
        private Size _size;

        /// <summary>
        /// 模型视图
        /// </summary>
        public ModelVisual3D Model
        {
            get => _model;
            set => _model = value;
        }

        /// <summary>
        /// 每一个单位在图上对应的长度
        /// </summary>
        public double PerLength
        {
            // The rendered distance between neighbouring lines. It is recomputed from _size on
            // every rebuild, so a value set from outside is overwritten by the next RefreshData.
            get => _perLength;
            set => _perLength = value;
        }

        /// <summary>
        /// 比列
        /// </summary>
        public double Ratio
        {
            // The value step between neighbouring lines; line i is labelled Ratio * i.
            get => _ratio;
            private set => _ratio = value;
        }

        /// <summary>
        ///坐标系上面的标签
        /// </summary>
        public List<TagDetail> TagDetails
        {
            // Replaced with a new list on every rebuild, so a reference taken earlier keeps the
            // old labels.
            get => _lineTagDetails;
            private set => _lineTagDetails = value;
        }


        //每个坐标线
        private readonly List<LinesVisual3D> _lineList = new List<LinesVisual3D>();

        /// <summary>
        /// 返回绘制的图统的坐标系
        /// </summary>
        /// <param name="maxDataNum">最大柱状对应的数值</param>
        /// <param name="vertical"></param>
        /// <param name="width"></param>
        /// <param name="height"></param>
        /// <param name="coordinateBrush"></param>
        /// <returns></returns>
        public Coordinate3DSystem(double maxDataNum, bool vertical, double width, double height, SolidColorBrush coordinateBrush)
        {
            _maxDetailData = maxDataNum;
            _isVertical = vertical;
            _coordinateBrush = coordinateBrush;
            _size = new Size(width, height);
            // Runs only after _size and _coordinateBrush are set, because line placement and
            // colour read them.
            CreateSystem3D(_maxDetailData, _isVertical);
        }

        /// <summary>
        /// 刷新数据
        /// </summary>
        /// <param name="maxDataNum">新数据集合中最大的数据</param>
        public void RefreshData(double maxDataNum)
        {
            _maxDetailData = maxDataNum;
            // Removes every child of Model, not only grid lines, before rebuilding into the same
            // Model instance.
            Model.Children.Clear();
            CreateSystem3D(maxDataNum, _isVertical);
        }

        /// <summary>
        /// 构建坐标系
        /// </summary>
        /// <param name="maxDataNum"></param>
        /// <param name="vertical"></param>
        private void CreateSystem3D(double maxDataNum, bool vertical)
        {
            // The Model is created once and reused, so callers holding it see the rebuilt grid.
            Model = Model ?? new ModelVisual3D();
            //500/5 = 100
            Ratio = ChartService.GetRatio(maxDataNum, _lineNum);
            //渲染上的高度或者宽度
            _perLength = vertical ? _size.Height / 4.0 : _size.Width / 4.0;
            //生成5条线
            CreateLineSystem(_lineNum, vertical);
        }

        /// <summary>
        /// 生成坐标轴
        /// </summary>
        /// <param name="lineNum"></param>
        /// <param name="vertical"></param> 
        private void CreateLineSystem(int lineNum, bool vertical)
        {
            TagDetails = new List<TagDetail>();
            // Cleared so that _lineList holds only this rebuild's lines. Otherwise
            // AddLinesBackToVisualTree would also add back lines from earlier rebuilds.
            _lineList.Clear();
            for (int i = 0; i < lineNum; i++)
            {
                //线模型
                var lineModel = new LinesVisual3D
                {
                    Color = _coordinateBrush.Color,
                    Thickness = 1,
                    Points = CreateLinesCollection(i, vertical)
                };
                // The label goes at the line's far end, which is its last point. CoverPosition is
                // one unit before the line's start, along -X for a vertical grid and -Z for a
                // horizontal one. With Ratio 100 the texts read 0, 100, 200, 300, 400.
                Model.Children.Add(lineModel);
                //添加刻度
                TagDetails.Add(new TagDetail()
                {
                    Position = lineModel.Points.Last(),
                    Text = (Ratio * i).ToString(CultureInfo.InvariantCulture),
                    HorizontalAlignment = _isVertical ? HorizontalAlignment.Right : HorizontalAlignment.Center,
                    VerticalAlignment = _isVertical ? VerticalAlignment.Center : VerticalAlignment.Bottom,
                    Padding = _isVertical ? new Thickness(-10, 0, 0, 0) : new Thickness(0, -10, 0, 0),
                    CoverPosition = lineModel.Points.First() + (vertical ? new Vector3D(-1, 0, 0) : new Vector3D(0, 0, -1))
                });
                _lineList.Add(lineModel);
            }
        }

        /// <summary>
        /// 生成画线的点的集合
        /// </summary>
        /// <param name="index"></param>
        /// <param name="vertical"></param>
        /// <returns></returns>
        private Point3DCollection CreateLinesCollection(int index, bool vertical)
        {
            // start is the (-X, -Z) corner of the chart area. Vertical: line i runs along X at Z =
            // -Height/2 + i*PerLength, so Height 4 and PerLength 1 give Z = -2, -1, 0, 1, 2.
            // Horizontal: line i runs along Z at X = Width/2 - i*PerLength, stepping from +X
            // toward -X.
            Point3D start = new Point3D(-_size.Width / 2.0, SystemLineY, -_size.Height / 2.0);
            //创建垂直坐标系
            if (vertical)
            {
                return new Point3DCollection
                {
                    new Point3D(start.X, start.Y, start.Z + index * PerLength),
                    new Point3D(-start.X, start.Y, start.Z + index * PerLength)
                };
            }

            //创建水平坐标系
            return new Point3DCollection
            {
                new Point3D(-start.X - index * PerLength, start.Y, start.Z),
                new Point3D(-start.X - index * PerLength, start.Y, start.Z + _size.Height)
            };
        }


        /// <summary>
        /// 隐藏坐标系
        /// </summary>
        public void RemoveAllLineFromVisualTree()
        {
            // The lines are copied into a list first, because removing from Model.Children while
            // looping over it would break the loop. Every LinesVisual3D child is removed.
            var linesVisual3Ds = Model.Children.OfType<LinesVisual3D>().ToList();
            foreach (var child in linesVisual3Ds)
            {
                Model.Children.Remove(child);
            }
        }

        /// <summary>
        /// 开始展示坐标系
        /// </summary>
        public void AddLinesBackToVisualTree()
        {
            foreach (var model in _lineList)
            {
                // The Contains check stops a line from being added twice when this runs while the
                // lines are already shown.
                if (!Model.Children.Contains(model))
                {
                    Model.Children.Add(model);
                }
            }
        }
    }
}
