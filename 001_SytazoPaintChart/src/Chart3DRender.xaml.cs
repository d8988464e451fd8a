/*
 * Hosts a 3D chart model, pie or axis-based, inside the viewport Chart3D, and overlays 2D text
 * labels in TagGrid at screen points projected from the model's 3D anchors. Construction only
 * sizes the viewport. Camera placement, model building, label creation and rotation wiring wait
 * until the viewport's template is applied. While the camera rotates, the look-direction angle
 * decides which anchors the coordinate labels use, and every label is re-projected. Labels are
 * stored as coordinate labels first, then data labels, and the projected point list must follow
 * that same order. Resize and bounds methods then refit the control size, the viewport margin and
 * a clip that cuts an elliptical hole around the rotate control.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Sytazo.Windows;
using Sytazo.Windows.Media;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    /// Chart3DRender.xaml 的交互逻辑
    /// </summary>
    public partial class Chart3DRender : UserControl, IChartRender
    {
        // 图表数据标签布局存储
        private List<ChartTextBlock> dataTagBlocks = new List<ChartTextBlock>();
        // 图表坐标标签布局存储
        private List<ChartTextBlock> coordTagBlocks = new List<ChartTextBlock>();

        // 配色方案
        private List<Brush> materials;

        /*标记坐标背景板状态*/
        // 判断是否位于上方（90度）
        bool isUp = true;

        // 图表类型
        private Charts _type;
        // 连柱图形成员间距（占每个数据的百分比）
        private double itemIntersticeScale;
        // 连柱图形成员间距（占每组数据的百分比）
        private double groupIntersticeScale;
        // 数据标签可见性
        private Visibility _dataTagVisibility = Visibility.Visible;

        // 坐标背景颜色
        private readonly SolidColorBrush textBackGround = BrushCreator.GetOrCreate("#FFE6E6E6");

        // 坐标轴颜色
        private SolidColorBrush coordBrush = null;

        // 背景颜色
        private Color _backgroundColor= Colors.Transparent;
        // 背景色不透明度
        private double _backgroundOpacity = 1;

        // 图表模型
        private IChartModel chartModel;

        // 默认相机视角
        private readonly Point3D? cameraPosition;

        // 保存的坐标标签位置，根据视角调整
        private List<Point3D> tagOrigions = new List<Point3D>();

        /// <summary>
        /// 重新渲染图表
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="type"></param>
        /// <param name="materials"></param>
        /// <param name="titles"></param>
        /// <param name="cameraPosition"></param>
        public Chart3DRender(List<ChartData> datas, Charts type, List<string> titles, List<Brush> materials, Size size, Point3D? cameraPosition)
        {
            // Must run first, because Chart3D, ModelGrid, TagGrid, CoverGrid and RotateCtrl, used
            // below, are created here.
            InitializeComponent();

            // Later handlers read _type rather than the argument: camera defaults, angle choice
            // and the casts of chartModel to PieChart3D or CoordinateChart3D.
            this._type = type;
            this.materials = materials;

            // 获取控件规定的大小
            Width = size.Width;
            // The control takes the requested size, while Chart3D is sized separately by
            // SetChart3DSize.
            Height = size.Height;

            // 通过type设置HelixViewport3D的大小
            SetChart3DSize(type, size);

            // 允许图表超出边界，以此窗口可以调整
            this.Chart3D.Viewport.ClipToBounds = false;

            // Kept so the CameraPosition getter has a value before the camera controller exists.
            this.cameraPosition = cameraPosition;

            // Nothing is rendered yet; the chart is built in the template-applied handler and
            // re-projected on size changes.
            InitializeRenderEvent(datas, type, titles, materials, cameraPosition);
        }

        /// <summary>
        /// Returning null drops the layout clip, so the viewport (ClipToBounds false above) and the
        /// labels can draw past the control's layout slot.
        /// </summary>
        protected override Geometry GetLayoutClip(Size layoutSlotSize)
        {
            return null;
        }

        /// <summary>
        /// 当前相机位置
        /// </summary>
        public Point3D? CameraPosition
        {
            get
            {
                // The controller is null until the viewport template is applied, so early callers
                // get the camera passed to the constructor.
                var controller = Chart3D.CameraController;
                if (controller == null)
                {
                    return cameraPosition;
                }

                return controller.CameraPosition;
            }
        }

        /// <summary>
        /// A pie viewport is twice the control in each dimension, e.g. 300x200 gives 600x400. Every
        /// other type gets a fixed 892x402 viewport whatever size is passed.
        /// </summary>
        private void SetChart3DSize(Charts type, Size size)
        {
            if (type.IsPie())
            {
                Chart3D.Width = size.Width * 2;
                Chart3D.Height = size.Height * 2;
            }
            else
            {
                Chart3D.Width = 892;
                Chart3D.Height = 402;
            }
        }

        private void InitializeRenderEvent(List<ChartData> datas, Charts type, List<string> titles, List<Brush> materials, Point3D? cameraPosition)
        {
            // The handler starts as null so the lambda can refer to itself and unsubscribe at the
            // end, which makes this setup run only on the first template application.
            EventHandler onTemplateApplied = null;
            onTemplateApplied = (sender, e) =>
            {
                // 重设相机位置
                SetCameraPosition(cameraPosition, true);

                // 渲染图表
                RefreshChart(datas, type, materials, titles);

                // 设置坐标轴颜色
                if (this.coordBrush != null)
                {
                    // A brush assigned before any model existed was parked in coordBrush. It can
                    // only be applied now, after RefreshChart has created chartModel.
                    CoordinateBrush = this.coordBrush;
                }

                // 设置默认交互行为
                Chart3D.CameraController.RotateAroundOrigin = true;
                // Rotation is bound to a left click. The three rotation events keep the overlay
                // labels in step with the camera.
                Chart3D.CameraController.IsBall = false;
                Chart3D.CameraController.InertiaFactor = 0;
                Chart3D.RotateGesture = new System.Windows.Input.MouseGesture(MouseAction.LeftClick);
                Chart3D.CameraController.RotateStarted += CameraController_RotateStarted;
                Chart3D.CameraController.Rotating += CameraController_Rotating;
                Chart3D.CameraController.RotateCompleted += CameraController_RotateCompleted;
                ExclusiveModeFilter.SetIsExclusiveMode(Chart3D, true);

                // Removing the handler stops a second template application from subscribing the
                // rotation events twice and rebuilding the chart.
                Chart3D.TemplateApplyed -= onTemplateApplied;
            };
            // The chart is only built after this event, so Chart3D.CameraController and chartModel
            // are unset until then.
            Chart3D.TemplateApplyed += onTemplateApplied;

            // 视图大小修改后需要刷新
            SizeChanged += OnSizeChanged;
        }

        /// <summary>
        /// Size changes that arrive before Loaded raise ChartLoaded with null args. Every size
        /// change re-projects the labels, and a loaded axis chart also raises ChartResizeStarted.
        /// </summary>
        private void OnSizeChanged(object sender, RoutedEventArgs e)
        {
            if (!IsLoaded)
            {
                ChartLoaded?.Invoke(this, null);
            }

            UpdateTagsOrigion();
            if (!_type.IsPie() && IsLoaded)
            {
                OnChartResized();
            }
        }

        /// <summary>
        /// 刷新图表
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="type"></param>
        public void RefreshChart(List<ChartData> datas, Charts type, List<Brush> materials, List<string> titles)
        {
            // _type is replaced before the model is rebuilt, so the casts elsewhere match the
            // class that is about to be created.
            this._type = type;

            if (type.IsPie())
            {
                ShowPieChart(datas, materials);
            }
            else
            {
                ShowCoordinateChart(datas, materials, type, titles);
            }
        }

        /// <summary>
        /// 开始旋转视角
        /// </summary>
        private void CameraController_RotateStarted(object sender, EventArgs e)
        {
            // The rotate control is hidden for the whole drag. The anchors snapshot taken here is
            // reused for every Rotating step until isUp flips.
            OnChartRotateStarted();
            RotateCtrl.Visibility = Visibility.Collapsed;
            // 这里旋转视图时获得的是XYZ方向的视角，因为旋转时不需要知道当前2D视角
            tagOrigions = GetTagOrigions();
            // ModelGrid clipping is off while dragging so content swung outside still shows.
            // RotateCompleted turns it back on.
            ModelGrid.ClipToBounds = false;
        }

        /// <summary>
        /// Coordinate anchors come first, and only for axis charts; data anchors follow.
        /// UpdateTagsOrigion maps indices to coordTagBlocks and then dataTagBlocks by this order,
        /// so the two must stay in step.
        /// </summary>
        private List<Point3D> GetTagOrigions()
        {
            List<Point3D> points = new List<Point3D>();

            // 坐标标签可能变动的位置信息(柱状图垂直或侧面)
            if (!_type.IsPie())
            {
                // A coordinate tag with a CoverPosition uses Position while isUp is true and
                // CoverPosition otherwise; a tag without one always uses Position.
                List<TagDetail> coordinatePositions = ((CoordinateChart3D)this.chartModel).CoordinateTags;
                points.AddRange(coordinatePositions.Select(x => 
                {
                    if (x.CoverPosition == null)
                        return x.Position;
                    else
                        return isUp ? x.Position : x.CoverPosition.Value;
                }));
            }

            // 数据标签位置信息
            List<TagDetail> dataPositions = _type.IsPie() ? ((PieChart3D)this.chartModel).DataTags : ((CoordinateChart3D)this.chartModel).DataTags;
            // Data tags are never switched by isUp; they always use Position.
            points.AddRange(dataPositions.Select(x => x.Position));

            return points;
        }

        /// <summary>
        /// 旋转视角时
        /// </summary>
        private void CameraController_Rotating(object sender, EventArgs e)
        {
            // Degrees between 0 and 180, from GetLookDirectionAngle. The first branch reduces to
            // angle < 83 while isUp is true for both chart kinds. At exactly 83 neither branch
            // runs, so the state stays as it was.
            double angle = GetLookDirectionAngle(Chart3D.CameraController.CameraLookDirection);

            // 柱状图与其他图表的视角夹角计算方式不一样
            if (
                // 当前点位在下方
                (
                // 柱状图: 小于83度
                (_type.IsBar() && angle < 83 && isUp) 
                // 折线面积图: 小于83度
                || (!_type.IsBar() && angle < 83)
                )
                // 改变前位于上方
                && isUp)
            {
                // 当前位置坐标标签为侧面朝上，改变坐标标签位置
                isUp = false;
                // For example, an angle of 80 while up sets isUp to false and reloads the anchors
                // so covered coordinate labels move to CoverPosition.
                tagOrigions = GetTagOrigions();
            }
            // 反向操作
            else if (
                (
                // 折线面积图: 大于83度
                (angle > 83 && !_type.IsBar())
                // 柱状图: 大于83度
                || (angle > 83 && _type.IsBar())
                )
                && !isUp)
            {
                // 当前位置坐标标签为平面朝上，改变坐标标签位置
                isUp = true;
                // The anchors are reloaded only when isUp flips; between flips the cached list is
                // reused.
                tagOrigions = GetTagOrigions();
            }

            // false keeps the cached anchors and only re-projects them through the current camera.
            UpdateTagsOrigion(false);
        }

        private void CameraController_RotateCompleted(object sender, EventArgs e)
        {
            RotateCtrl.Visibility = Visibility.Visible;

            // 记录视角用于图表重新渲染时恢复
            OnChartRotationChanged();

            // Restores clipping that RotateCameraStarted disabled.
            ModelGrid.ClipToBounds = true;
        }

        /// <summary>
        /// By default the anchors are re-read from the model first. The rotation handler passes
        /// false to skip that step.
        /// </summary>
        private void UpdateTagsOrigion(bool getOrigion = true)
        {
            if (getOrigion == true)
                tagOrigions = GetTagOrigions();

            // Null means the model has no transform to the viewport yet, for example before it has
            // been rendered, so the labels are left where they are.
            List<Point> origionPoints = Point3DToPoint(tagOrigions);

            if (origionPoints == null)
            {
                return;
            }

            // 更新坐标标签位置
            for (int i = 0; i < coordTagBlocks.Count; i++)
            {
                // The first coordTagBlocks.Count points belong to coordinate labels.
                coordTagBlocks[i].SetOrigion(origionPoints[i]);
            }

            // 更新数据标签位置
            for (int i = coordTagBlocks.Count; i < origionPoints.Count; i++)
            {
                // The remaining points go to data labels, shifted by the coordinate count. For
                // example, with 4 coordinate and 3 data labels, points 4 to 6 go to dataTagBlocks
                // 0 to 2. For a pie, coordTagBlocks is empty, so every point is a data label.
                dataTagBlocks[i - coordTagBlocks.Count].SetOrigion(origionPoints[i]);
            }
        }

        /// <summary>
        /// 设置相机位置
        /// </summary>
        /// <param name="cameraPosition"></param>
        /// <param name="isInit"></param>
        public void SetCameraPosition(Point3D? cameraPosition, bool isInit)
        {
            // Returns before the template is applied, when no controller exists yet.
            if (this.Chart3D.CameraController == null)
                return;

            // Without an explicit position, the default for the current _type is used.
            this.Chart3D.CameraController.CameraPosition = cameraPosition ?? GetCameraPosition();
            // The camera always looks at the origin. For example, from (5.85, 25.55, 9.85) the
            // look direction is (-5.85, -25.55, -9.85).
            this.Chart3D.CameraController.CameraLookDirection = new Point3D(0, 0, 0) - this.Chart3D.CameraController.CameraPosition;
            this.Chart3D.CameraController.CameraUpDirection = new Vector3D(0, 0, 1);

            // 可能存在用户未动视角情况，以位置判断下是位于上方还是下方
            if (cameraPosition != null)
            {
                // isUp is recomputed only for an explicit position; a default position keeps the
                // current isUp.
                double angle = GetLookDirectionAngle(Chart3D.CameraController.CameraLookDirection);
                isUp = angle > 83;
            }

            // 初始化视角或者异常情况下立刻刷新
            if (isInit)
            {
                // First set-up: the Z rotation limit is 45 for pies and 35 otherwise, and the X
                // rotation range is 50 to 130 for all types.
                SetCameraRotateAngles(_type.IsPie() ? 45 : 35, 130, 50);
            }
            else
            {
                // Outside of first set-up, the host is told the rotation changed, just as after a
                // drag.
                OnChartRotationChanged();
            }
        }

        /// <summary>
        /// Bar charts measure the look direction in the YZ plane; all other types measure it in the
        /// XY plane.
        /// </summary>
        private double GetLookDirectionAngle(Vector3D look)
        {
            if (_type.IsBar())
            {
                return GetLookDirectionXAngle(look);
            }
            else
            {
                return GetLookDirectionZAngle(look);
            }
        }

        /// <summary>
        /// 获取当前视角与Z轴正方向之间的夹角
        /// </summary>
        /// <param name="look"></param>
        /// <returns></returns>
        private double GetLookDirectionZAngle(Vector3D look)
        {
            // The Z component is dropped and the angle to +X is measured. For the line default
            // look (-5.85, -25.55, -9.85): cos = -5.85/26.21, about 102.9 degrees, which is above
            // 83, so isUp is true.
            Vector3D lookZ = new Vector3D(look.X, look.Y, 0);
            return Vector3D.AngleBetween(lookZ, new Vector3D(1, 0, 0));
        }

        /// <summary>
        /// 获取当前视角与X轴正方向之间的夹角
        /// </summary>
        /// <param name="look"></param>
        /// <returns></returns>
        private double GetLookDirectionXAngle(Vector3D look)
        {
            // The X component is dropped and the angle to +Z is measured. For the bar default look
            // (11.3, -25.6, -1.62): cos = -1.62/25.65, about 93.6 degrees, so a fresh bar chart
            // starts with isUp true.
            Vector3D lookX = new Vector3D(0, look.Y, look.Z);
            return Vector3D.AngleBetween(lookX, new Vector3D(0, 0, 1));
        }

        private Point3D GetCameraPosition()
        {
            // Line is matched exactly and before the IsPie and IsBar tests. Types matching none of
            // the three get the last position.
            if (_type == Charts.Line)
            {
                return new Point3D(5.85, 25.55, 9.85);
            }
            else if (_type.IsPie())
            {
                return new Point3D(28.48, 48.47, 1.70);
            }
            else if (_type.IsBar())
            {
                return new Point3D(-11.3, 25.6, 1.62);
            }
            else
            {
                return new Point3D(12.3, 24.8, 4.4);
            }
        }

        /// <summary>
        /// 设置相机围绕X轴和Z轴的最大和最小旋转角度
        /// </summary>
        /// <param name="maxZ">围绕Z轴最大旋转角</param>
        /// <param name="maxX">围绕X轴最大旋转角</param>
        /// <param name="minX">围绕X轴最小旋转角</param>
        private void SetCameraRotateAngles(double maxZ, double maxX, double minX)
        {
            // Does nothing until the camera controller exists.
            if (this.Chart3D.CameraController == null)
                return;

            this.Chart3D.CameraController.RotateMaxAngleWithZ = maxZ;
            this.Chart3D.CameraController.RotateMinAngleWithX = minX;
            this.Chart3D.CameraController.RotateMaxAngleWithX = maxX;
        }

        /// <summary>
        /// 清空图表和数据标签
        /// </summary>
        private void ClearChartModel()
        {
            // The Contains check makes repeated clears and the first build, when chartModel is
            // null, skip the removal.
            if (this.chartModel != null && Chart3D.Children.Contains(this.chartModel.Model))
            {
                Chart3D.Children.Remove(this.chartModel.Model);
            }

            // All overlay labels are dropped together with the model, so the new model's labels
            // are never mixed with old ones.
            TagGrid.Children.Clear();
            this.coordTagBlocks?.Clear(); this.dataTagBlocks?.Clear();
        }

        private void ShowPieChart(List<ChartData> datas, List<Brush> materials)
        {
            ClearChartModel();

            // A pie has only data labels; coordTagBlocks stays empty after ClearChartModel.
            PieChart3D pieChart = new PieChart3D(datas, materials);
            this.chartModel = pieChart;
            Chart3D.Children.Add(this.chartModel.Model);

            this.dataTagBlocks = TagDetailToChartBlock(pieChart.DataTags, this.DataTagVisibility);
        }

        /// <summary>
        /// 显示带轴图表
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="materials"></param>
        /// <param name="type"></param>
        /// <param name="titles"></param>
        private void ShowCoordinateChart(List<ChartData> datas, List<Brush> materials, Charts type, List<string> titles)
        {
            ClearChartModel();

            // 修正宽度，统一画布尺寸，保证3Dview坐标轴宽度一致
            Size chartSize = new Size(Width, Height);
            // The model is built from the control's current Width and Height, so callers such as
            // UpdateData set the size first.
            CoordinateChart3D cChart3D = new CoordinateChart3D(datas, type, materials, titles, chartSize, textBackGround);
            this.chartModel = cChart3D;
            Chart3D.Children.Add(this.chartModel.Model);
            
            // 创建坐标标签和数据标签数据
            this.coordTagBlocks = TagDetailToChartBlock(cChart3D.CoordinateTags);
            // Coordinate labels are created and added to TagGrid before data labels, which matches
            // the anchor order in GetTagOrigions.
            this.dataTagBlocks = TagDetailToChartBlock(cChart3D.DataTags, this.DataTagVisibility);
        }

        // 将标签信息转换为文本块并添加到标签层
        private List<ChartTextBlock> TagDetailToChartBlock(List<TagDetail> details, Visibility visibility = Visibility.Visible)
        {
            List<ChartTextBlock> chartTagModels = new List<ChartTextBlock>();

            // 获取所有坐标的二维屏幕原点
            List<Point> originPoints = Point3DToPoint(details.Select(x => x.Position).ToList());

            // 用于预布局时还没有渲染不用计算
            if (originPoints == null)
            {
                // Before the model is rendered the list comes back empty and nothing is added to
                // TagGrid, so the later index mapping sees no blocks.
                return chartTagModels;
            }

            for (int i = 0; i < originPoints.Count; i++)
            {
                TagDetail detail = details[i];

                // Visibility only differs for data labels, which pass DataTagVisibility;
                // coordinate labels use the default Visible.
                ChartTextBlock chartTextBlock = new ChartTextBlock()
                {
                    // 将TagDetail每个数据标签的二维坐标转换为屏幕坐标
                    Origion = originPoints[i],
                    Text = detail.Text,
                    TextHorizonAlignment = detail.HorizontalAlignment,
                    TextVerticalAlignment = detail.VerticalAlignment,
                    Padding = detail.Padding,
                    FontSize = detail.FontSize,
                    Foreground = detail.Foreground,
                    Visibility = visibility
                };

                // 刷新图形
                chartTextBlock.RefreshVisual();
                chartTagModels.Add(chartTextBlock);
                // Each block is added both to the returned list and to TagGrid, and
                // ClearChartModel removes it from both.
                TagGrid.Children.Add(chartTextBlock);
            }

            return chartTagModels;
        }

        /// <summary>
        /// 3D立体图获取的3D坐标转换为2D屏幕坐标
        /// </summary>
        /// <param name="points"></param>
        /// <returns></returns>
        public List<Point> Point3DToPoint(List<Point3D> points)
        {
            // Requires chartModel to be set. The transform maps model space to Chart3D's 2D space.
            GeneralTransform3DTo2D transform = this.chartModel.Model.TransformToAncestor(this.Chart3D);

            // 预布局时没有显示上去以至于3Dview找不到数据结构
            if (transform == null)
            {
                return null;
            }

            // 修正偏移
            var bias = new Vector(Chart3D.Margin.Left, Chart3D.Margin.Top);
            // 计算二维坐标
            return points.Select(x =>
            {
                // Chart3D sits inside the control offset by its margin, so the margin is added
                // back. For example, margin (20, 10) and projection (100, 50) give (120, 60).
                return transform.Transform(x) + bias;
            }).ToList();
        }

        /// <summary>
        /// 刷新坐标轴背景覆盖几何图形
        /// </summary>
        private void RefreshCoverGeometry(Size chartSize)
        {
            // 以画布为边框矩形
            RectangleGeometry rectangle = new RectangleGeometry(new Rect(chartSize));
            // 添加椭圆作为区别         
            EllipseGeometry ellipse = new EllipseGeometry(new Point(chartSize.Width / 2, chartSize.Height / 2),
                RotateCtrl.Width / 2, RotateCtrl.Height / 2);

            // The full rectangle minus an ellipse the size of RotateCtrl at the centre. CoverGrid
            // shows everywhere except that hole.
            PathGeometry combined = Geometry.Combine(rectangle, ellipse, GeometryCombineMode.Exclude, null);
            CoverGrid.Clip = combined;
        }

        /// <summary>
        /// 统一绘制坐标轴背景效果
        /// </summary>
        public void Show3DRotateCtrl()
        {
            // The clip is rebuilt from the current control size before the control is shown.
            RefreshCoverGeometry(new Size(Width, Height));
            RotateCtrl.Visibility = Visibility.Visible;
        }

        public void Hide3DRotateCtrl()
        {
            // Removing the clip lets CoverGrid draw without the hole.
            CoverGrid.Clip = null;
            RotateCtrl.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// 缩放图表
        /// </summary>
        /// <param name="scaleX"></param>
        /// <param name="scaleY"></param>
        public void ResizeChart(double scaleX, double scaleY)
        {
            // 工作台发来的缩放系数是针对本图形，考虑到资源3d是以初值缩放的，这里的后值就不得不受到移动影响
            Size newSize = new Size(Width * scaleX, Height * scaleY);
            // Kept so the empty margins around the current model can be measured before the size
            // changes.
            Size origionSize = new Size(Width, Height);
            if (!_type.IsPie())
            {
                // 针对坐标数据的图表缩放前要计算好缩放系数（应与背景缩放相同以保证柱形宽度同比），以及图形缩放后的位置（使其左上角位于画布左上角保证图形一致性）
                Rect boundBox = Get3DModel2DBounds();
                //获取现在图形和原图形的差值
                // 预留空白区域
                double blankWidth = boundBox.Left + origionSize.Width - boundBox.Right;
                // This is the total free space on both sides. For example, width 400 with model
                // bounds from 20 to 370 gives 20 + 400 - 370 = 50.
                double blankHeight = boundBox.Top + origionSize.Height - boundBox.Bottom;
                // 实际变换的大小
                Size transformSize = new Size(newSize.Width - blankWidth, newSize.Height - blankHeight);
                // 缩放
                scaleX = transformSize.Width / boundBox.Width;
                // The model alone absorbs the growth. With scaleX 1.5, the new width is 600, the
                // target model width is 600 - 50 = 550, and the factor becomes 550/350, about
                // 1.571.
                scaleY = transformSize.Height / boundBox.Height;

                // 这个缩放应该是相对于图形本身的，就算图形不是画布大小
                // 这个方法会触发HelixViewport3D的布局刷新
                ((CoordinateChart3D)this.chartModel).Resize(scaleX, scaleY, this.CoordinateBrush);
            }
            else
            {
                // 保持图形3D模型中心不动
                Thickness margin = new Thickness(Chart3D.Margin.Left * scaleX, Chart3D.Margin.Top * scaleY, 0, 0);
                // For pies the viewport margin and size scale by the same factors, so the model
                // stays in the same relative place.
                Chart3D.Margin = margin;
                // 考虑到3D图形中间的部分存在底色往往不等于画布底色，可以高度认为图形是画布
                Chart3D.Width *= scaleX; Chart3D.Height *= scaleY;
            }

            // The control size is updated last, because the code above still reads the old Width
            // and Height.
            Width = newSize.Width;
            Height = newSize.Height;
            // The clip hole is recalculated for the new size.
            RefreshCoverGeometry(newSize);
        }

        /// <summary>
        /// Fits the control to the union of the model's screen bounds and the corners of every
        /// label, then shifts everything so that union starts at (0, 0).
        /// </summary>
        public Rect UpdateChartBounds()
        {
            Rect chartBounds = Get3DModel2DBounds();

            if (coordTagBlocks.Count == 0)
            {
                // When there are no coordinate labels, as with pies, only the model bounds are
                // used and the data labels are not included.
                chartBounds = new Rect(chartBounds.TopLeft, new Size(chartBounds.Width, chartBounds.Height));
                UpdateUiFromChartBounds(chartBounds);
                return chartBounds;
            }

            // 计算标签和图形总体大小
            List<Point> boundPoints = coordTagBlocks.SelectMany(x => new Point[]
            {
                x.LeftTop, new Point(x.LeftTop.X + x.ContentSize.Width, x.LeftTop.Y + x.ContentSize.Height)
            }).ToList();
            // Each label adds its top-left and bottom-right corners, computed from LeftTop and
            // ContentSize.
            boundPoints.AddRange(dataTagBlocks.SelectMany(x => new Point[] { 
                x.LeftTop, new Point(x.LeftTop.X + x.ContentSize.Width, x.LeftTop.Y + x.ContentSize.Height)
            }));

            // Starting from the model bounds, each corner can only widen the box. For example, a
            // label corner at x = -12 moves left from 5 to -12.
            double left = chartBounds.Left, right = chartBounds.Right, top = chartBounds.Top, bottom = chartBounds.Bottom;

            foreach (Point point in boundPoints)
            {
                if (left > point.X)
                    left = point.X;
                if (right < point.X)
                    right = point.X;
                if (top > point.Y)
                    top = point.Y;
                if (bottom < point.Y)
                    bottom = point.Y;
            }

            chartBounds = new Rect(new Point(left, top), new Point(right, bottom));

            // Applies the union as the control's new size and offset before returning it.
            UpdateUiFromChartBounds(chartBounds);

            return chartBounds;
        }

        private Rect Get3DModel2DBounds()
        {
            // The bounds are in Chart3D's 2D space. TranslatePoint then moves only the top-left
            // corner into this control's coordinates; the size is unchanged.
            Rect chartModelBounds = Sytazo.Paint.Features.Elements.Geometry3D.GeometryBuilder.CalculateBounds(this.chartModel.Model.TransformToAncestor(this.Chart3D), this.chartModel.Model, false);
            Point LeftTop = this.Chart3D.TranslatePoint(chartModelBounds.TopLeft, this);
            Rect chartBounds = new Rect(LeftTop, chartModelBounds.Size);
            return chartBounds;
        }

        private void UpdateUiFromChartBounds(Rect bounds)
        {
            // The control shrinks or grows to exactly the bounds.
            this.Width = bounds.Width;
            this.Height = bounds.Height;

            // The viewport shifts by the negated bounds origin. For example, bounds left 15, top
            // -8 and margin (20, 10) give a new margin of (5, 18).
            this.Chart3D.Margin = new Thickness(Chart3D.Margin.Left - bounds.Left, Chart3D.Margin.Top - bounds.Top, 0, 0);
            RefreshCoverGeometry(bounds.Size);

            // 按照背景偏移进行数据标签绘制偏移
            Vector offset = new Vector(-bounds.Left, -bounds.Top);
            // Labels move by the same offset so they stay over their anchors.
            coordTagBlocks.ForEach(x => { x.SetOrigion(x.Origion + offset); });
            dataTagBlocks.ForEach(x => { x.SetOrigion(x.Origion + offset); });
        }

        /// <summary>
        /// 修改配色方案
        /// </summary>
        /// <param name="materials"></param>
        public void SetMaterials(List<Brush> materials)
        {
            // Stored so UpdateData rebuilds with the current colours. _type picks the model class
            // to cast to.
            this.materials = materials;
            if (_type.IsPie())
            {
                ((PieChart3D)chartModel).SetMaterials(materials);
            }
            else
            {
                ((CoordinateChart3D)chartModel).SetMaterials(materials);
            }
        }

        /// <summary>
        /// 更新图表数据
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="xTitles"></param>
        /// <param name="initSize"></param>
        public void UpdateData(List<ChartData> datas, List<string> xTitles, Size initSize)
        {
            // Width and Height are reset before the rebuild because ShowCoordinateChart sizes the
            // new model from them.
            Width = initSize.Width;
            Height = initSize.Height;
            RefreshChart(datas, _type, materials, xTitles);
            // ChartLoaded is raised after every data update, not just the first load.
            ChartLoaded?.Invoke(this, null);
        }

        protected virtual void OnChartRotateStarted()
        {
            ChartRotateStarted?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnChartRotationChanged()
        {
            ChartRotationChanged?.Invoke(this, EventArgs.Empty);
        }

        protected virtual void OnChartResized()
        {
            // Raised from OnSizeChanged for loaded axis charts.
            ChartResizeStarted?.Invoke(this, EventArgs.Empty);
        }

        #region Events
        #region Chart3D基类公共事件
        /// <summary>
        /// 图表字体前景色
        /// </summary>
        public Brush TextForeground
        {
            get
            {
                // Read from the first data label; null when there are none.
                if (dataTagBlocks.Count >= 1)
                    return dataTagBlocks.First().Foreground;
                else
                    return null;
            }
            set
            {
                // Only existing labels change; labels created later by RefreshChart take their
                // colour from their TagDetail again.
                dataTagBlocks.ForEach(x => {
                    x.Foreground = value;
                    x.RefreshVisual();
                });
                coordTagBlocks.ForEach(x => {
                    x.Foreground = value;
                    x.RefreshVisual();
                });
            }
        }

        /// <summary>
        /// 坐标标签字体大小
        /// </summary>
        public double TextFontSize
        {
            get
            {
                // Reports 0 when there are no data labels, even if coordinate labels exist.
                if (dataTagBlocks.Count >= 1)
                {
                    return dataTagBlocks.First().FontSize;
                }
                else
                    return 0;
            }
            set
            {
                dataTagBlocks.ForEach(x => {
                    x.FontSize = value;
                    x.RefreshVisual();
                });
                coordTagBlocks.ForEach(x => {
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
            get
            {
                return _backgroundColor;
            }
            set
            {
                // Opacity lives on the brush, so a new brush combines the new colour with the
                // stored opacity.
                this.ModelGrid.Background = new SolidColorBrush(value)
                {
                    Opacity = BackgroundOpacity,
                };
                _backgroundColor = value;
            }
        }

        /// <summary>
        /// 背景色不透明度
        /// </summary>
        public double BackgroundOpacity
        {
            get
            {
                return _backgroundOpacity;
            }
            set
            {
                // Likewise, the new opacity is combined with the stored colour.
                this.ModelGrid.Background = new SolidColorBrush(this.BackgroundColor)
                {
                    Opacity = value
                };
                _backgroundOpacity = value;
            }
        }

        /// <summary>
        /// 坐标轴线条划线颜色
        /// </summary>
        public SolidColorBrush CoordinateBrush
        {
            get
            {
                // Always null for pies and before a model exists.
                if (_type.IsPie())
                {
                    return null;
                }

                if (this.chartModel == null)
                {
                    return null;
                }

                // Each read returns a new brush built from the model's colour.
                return new SolidColorBrush(((CoordinateChart3D)this.chartModel).CoordinateColor);
            }
            set
            {
                // Pies ignore the value. Before the model exists it is parked in coordBrush and
                // applied when the template is applied.
                if (_type.IsPie())
                    return;
                if (this.chartModel == null)
                {
                    this.coordBrush = value;
                    return;
                }
                ((CoordinateChart3D)this.chartModel).CoordinateColor = value.Color;
            }
        }

        /// <summary>
        /// 数据标签可见性属性
        /// </summary>
        public Visibility DataTagVisibility
        {
            get
            {
                return _dataTagVisibility;
            }
            set
            {
                // The stored value also applies to data labels created later. Coordinate labels
                // are never affected.
                _dataTagVisibility = value;
                dataTagBlocks.ForEach(x => { x.Visibility = value; });
            }
        }

        /// <summary>
        /// 相同组之间连柱之间的间距
        /// </summary>
        public double ItemIntersticeScale
        {
            get
            {
                return itemIntersticeScale;
            }
            set
            {
                // Only stored here.
                itemIntersticeScale = value;
            }
        }

        /// <summary>
        /// 不同组之间连柱之间的间距
        /// </summary>
        public double GroupIntersticeScale
        {
            get
            {
                return groupIntersticeScale;
            }
            set
            {
                // Only stored here.
                groupIntersticeScale = value;
            }
        }
        #endregion

        /// <summary>
        /// Raised with null args from OnSizeChanged before load, and from UpdateData.
        /// </summary>
        public event EventHandler ChartLoaded;
        public event EventHandler ChartRotateStarted;
        /// <summary>
        /// Raised after a drag ends, and when the camera is set outside of first set-up.
        /// </summary>
        public event EventHandler ChartRotationChanged;
        public event EventHandler ChartResizeStarted;
        #endregion
    }
}
