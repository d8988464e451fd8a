/*
 * Hosts one chart renderer (2D or 3D, pie or coordinate-based) inside ChartGrid, next to a Legend
 * control, and keeps the element's bounds fitted to the rectangle the renderer reports. The full
 * UpdateChart clears the grid, builds a new renderer and subscribes to its ChartLoaded and
 * ChartResizeStarted events. ChartRender_ChartLoaded refits the bounds and reapplies style values
 * that SwitchToOtherDimension, the data-only UpdateChart and SetSaveInfo store in the "Before…"
 * fields beforehand. Resizes from outside reach ResizeChart through ChartElement_BoundsChanged or
 * TransformCompleted, while bounds the element computes itself go through
 * SetBoundsWithoutChangedEvent so they do not feed back. Data edits and 3D rotations are recorded
 * with the board's undo/redo provider when one is found.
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
using Sytazo.Documents;
using Sytazo.Paint.Features.Transformation;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;
using Sytazo.Paint.Table;
using Sytazo.Storage;
using Sytazo.Windows;
using Sytazo.Windows.Controls;
using Sytazo.Windows.Mathematics.Geometries;
using Sytazo.Windows.Media;
using Geometry = System.Windows.Media.Geometry;
using Point = System.Windows.Point;

namespace Sytazo.Paint.Chart
{
    public partial class ChartElement : ISelectionSensitive, ITransformSensitive, ISavable<ChartSaveInfo>, IPermittedTransform, IExtensionPropertySensitive, ISelectionKeyboardSensitive
    {
        /// <summary>
        /// Inherits down the element tree, so an ancestor can set it once. While it is true,
        /// Selected, TransformCompleted and the rotation handler leave the legend unselected and
        /// the edit button hidden.
        /// </summary>
        public static readonly DependencyProperty IsDisplayingProperty =
            DependencyProperty.RegisterAttached("IsDisplaying", typeof(bool), typeof(ChartElement),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.Inherits));

        /// <summary>
        /// Bubbles up from this element; EditChart raises it with copies of the current data and
        /// legends.
        /// </summary>
        public static readonly RoutedEvent EditChartDataEvent =
            EventManager.RegisterRoutedEvent(nameof(EditChartDataEvent), RoutingStrategy.Bubble,
                typeof(EventHandler<ChartEditEventArgs>), typeof(ChartElement));

        /// <summary>
        /// Data last stored by the full UpdateChart, the undo-aware updates or SetSaveInfo. The
        /// data-only UpdateChart reads and renders new data but does not store it here.
        /// </summary>
        private List<ChartData> dataList;
        private ChartTypeInfo dataType;
        private List<Brush> materials;
        /// <summary>
        /// Series names. For line charts they go to the renderer; for other coordinate charts they
        /// go to the Legend control.
        /// </summary>
        private List<string> legends;

        /// <summary>
        /// Replaced on every full UpdateChart. GetChart3DRender casts it to Chart3DRender whenever
        /// Is3DChart is true.
        /// </summary>
        private IChartRender chartRender;
        /// <summary>
        /// Created on first selection and reused after that; it also draws the size preview during
        /// transforms.
        /// </summary>
        private ElementAdorner chartAdorn;
        /// <summary>
        /// Set only by SwitchToOtherDimension. The next ChartLoaded recenters the chart, reapplies
        /// the materials and then clears it.
        /// </summary>
        private bool isChartLoadedFirstTime;
        /// <summary>
        /// Bounds center captured before a dimension switch; used to recenter the rebuilt chart.
        /// </summary>
        private Point locationBeforeSwitchDimension;
        private Visibility dataTagVisibilityBeforeChartReload;
        private SolidColorBrush tagForegroundBeforeChartReload;
        /// <summary>
        /// Axis brush used until a real one is captured from a renderer or save info.
        /// </summary>
        private SolidColorBrush coordinateBrushBeforeSwitchDimension = BrushCreator.GetOrCreate("#FFE6E6E6");
        /// <summary>
        /// A value of 0 means nothing was captured, because font sizes are only applied when this
        /// is non-zero.
        /// </summary>
        private double fontSizeBeforeSwitchDimension;
        private BackgroundSaveInfo backgroundViewInfo;
        /// <summary>
        /// Camera passed to the new 3D renderer on a dimension switch. It is only written when
        /// leaving 3D and is never cleared.
        /// </summary>
        private Point3D? cameraPositionBeforeChartReload;
        /// <summary>
        /// Camera position at the start of a rotation gesture; it becomes the "before" state of the
        /// rotation undo entry.
        /// </summary>
        private Point3D? oldCameraPosition;
        /// <summary>
        /// Empty until the first full UpdateChart copies Bounds.Size into it. ResizeChart scales it
        /// afterwards, and renderers are always built and updated with this size, not with the
        /// current Bounds.
        /// </summary>
        private Size chartInitSize = Size.Empty;
        /// <summary>
        /// Baseline for TransformCompleted, both for the resize ratios and for the 3D pie aspect
        /// ratio.
        /// </summary>
        private Size sizeBeforeTransform;

        public ChartTypeInfo Type
        {
            get => this.dataType;
            set => this.dataType = value;
        }

        public List<Brush> Materials
        {
            get => this.materials;
            set => this.materials = value;
        }

        public bool Is3DChart
        {
            // Type is a reference that is only assigned by the full UpdateChart or the Type
            // setter, so this property needs one of them to run first.
            get => Type.Is3DChart;
            set => Type.Is3DChart = value;
        }

        public IChartRender ChartRender
        {
            get => this.chartRender;
            private set => this.chartRender = value;
        }
        
        public event EventHandler<ChartEditEventArgs> EditChartData
        {
            add => AddHandler(EditChartDataEvent, value);
            remove => RemoveHandler(EditChartDataEvent, value);
        }

        /// <summary>
        /// 图表要显示的外观字体的大小。
        /// </summary>
        public double TagFontSize
        {
            get => ChartRender.TextFontSize;
            set
            {
                // Text size changes the renderer's content rectangle, so the bounds are refitted
                // right away (the top-left stays fixed).
                ChartRender.TextFontSize = value;
                UpdateChartSize();
            }
        }

        public bool IsDisplaying => (bool)GetValue(IsDisplayingProperty);

        public SolidColorBrush LegendBrush
        {
            get => Legend.TextForeground;
            set => Legend.TextForeground = value;
        }

        public Brush TagForeground
        {
            get => ChartRender.TextForeground;
            set => ChartRender.TextForeground = value;
        }

        public double LegendFontSize
        {
            get => Legend.TextFontSize;
            set => Legend.TextFontSize = value;
        }

        public double LegendWidth
        {
            get => Legend.Width;
            set => Legend.Width = value;
        }

        public Visibility LegendVisibility
        {
            get => Legend.Visibility;
            set => Legend.Visibility = value;
        }

        public ChartElement()
        {
            InitializeComponent();
            // SetBoundsWithoutChangedEvent detaches and reattaches this handler around its own
            // bounds writes.
            BoundsChanged += ChartElement_BoundsChanged;
            EditDataButton.Click += (s, e) =>
            {
                EditChart();
            };
            // While a legend entry is being edited, the slide's selection boxes are hidden; this
            // does nothing when the element is not on a slide.
            Legend.LegendEditEvent += (s, e) =>
            {
                var slide = Slide.GetSlide(this);
                if (slide == null) {

                    return;
                }
                slide.HideSelectionBoxes();
            };

            // A click on the chart area ends single legend editing: the selection boxes are
            // redrawn and the flag is reset.
            ChartGrid.MouseDown += (s, e) =>
            {
                if (Legend.IsSingleEdited)
                {
                    var slide = Slide.GetSlide(this);
                    if (slide != null)
                    {
                        slide.RefreshSelectionBoxes();
                    }
                    Legend.IsSingleEdited = false;
                }
            };

            Loaded += ChartElement_Loaded;
        }

        private void ChartElement_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs only once. SetSaveInfo also removes this handler, so a restored legend margin
            // is not replaced by this default layout.
            Loaded -= ChartElement_Loaded;
            // Centers the legend horizontally and places it above the top edge. Example:
            // Bounds.Width 400, Legend.Width 100 and Height 40 give margin left 150 and top -71.
            Legend.Margin = new Thickness((Bounds.Width - Legend.Width) / 2, -Legend.Height - 31, 0, 0);
        }

        /// <summary>
        /// 根据传入的数据，图表类型及材质信息更新图表状态。
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="info"></param>
        /// <param name="materials"></param>
        /// <param name="legends"></param>
        /// <param name="cameraPosition"></param>
        /// <param name="animationVisible"></param>
        public void UpdateChart(List<ChartData> datas, ChartTypeInfo info, List<Brush> materials, List<string> legends, Point3D? cameraPosition = null, bool animationVisible = true)
        {

            // Must run before Type is replaced, because ClearChartContent uses Is3DChart to decide
            // whether the old renderer still has rotation handlers to remove.
            ClearChartContent();

            this.dataList = datas;
            Type = info;
            Materials = materials;
           
            this.legends = legends;

            // Captured only once, so rebuilds such as a dimension switch keep the scaled base size
            // instead of the current bounds.
            if (this.chartInitSize.IsEmpty)
            {
                this.chartInitSize = Bounds.Size;
            }

            if (ChartExtension.IsPie(info.Type))
            {
                // Pie renderers get no series list; pie legends come from the data titles instead.
                ChartRender = UpdatePieChart(datas, info, materials, this.chartInitSize, cameraPosition, animationVisible);
            }
            else
            {
                ChartRender = UpdateCoordinateChart(datas, info, materials, this.chartInitSize, legends, cameraPosition, animationVisible);
            }

            ChartRender.ChartLoaded += ChartRender_ChartLoaded;//加载后调整其大小以适应内容
            //存在只调用UpdateChart方法而未调用UpdateChartSize方法的情况，
            //故在方法中绑定大小调整事件。
            ChartRender.ChartResizeStarted += Chart_ChartResized;
        }

        private void ClearChartContent()
        {
            if (ChartRender != null)
            {
                ChartRender.ChartLoaded -= ChartRender_ChartLoaded;
                ChartRender.ChartResizeStarted -= Chart_ChartResized;
                // At this point Type still describes the old renderer, since UpdateChart assigns
                // the new Type only after this call.
                if (Is3DChart)
                {
                    var chart = GetChart3DRender();
                    chart.ChartRotateStarted -= Render3D_ChartRotateStarted;
                    chart.ChartRotationChanged -= Render3D_ChartRotationChanged;
                }
            }
            ChartGrid.Children.Clear();
        }

        /// <summary>
        /// 根据数据和图例更新当前图表。
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="legends"></param>
        private void UpdateChart(List<ChartData> datas, List<string> legends)
        {
            // Updates the existing renderer in place. The visual settings read here are written
            // back after UpdateData or by SetChartStyleByCurrentData.
            dataTagVisibilityBeforeChartReload = ChartRender.DataTagVisibility;
            // Same choice as UpdateCoordinateChart makes: line charts give the renderer the series
            // names, all other types give it the data titles.
            var legendItems = Type.Type == Charts.Line ? legends : datas.Select(x => x.Title).ToList();
            var tagForeground = TagForeground;
            var tagFontSize = TagFontSize;

            // The axis brush and background are only stored here; SetChartStyleByCurrentData
            // applies them when it runs from ChartRender_ChartLoaded.
            coordinateBrushBeforeSwitchDimension = ChartRender.CoordinateBrush;
            backgroundViewInfo = new BackgroundSaveInfo()
            {
                Color = ChartRender.BackgroundColor,
                Opacity = ChartRender.BackgroundOpacity
            };

            // Uses chartInitSize, so the chart is laid out at its base size, not at the current
            // bounds.
            ChartRender.UpdateData(datas, legendItems, chartInitSize);
            TagForeground = tagForeground;
            // The TagFontSize setter also calls UpdateChartSize, which refits the bounds to the
            // new data.
            TagFontSize = tagFontSize;

            //图例需要修改的是数据类别。如饼状图和折线图图例应为数据标题，其它的图, 图例应为数据序列.
            var legendValues = ChartExtension.IsPie(Type.Type) || Type.Type == Charts.Line ? datas.Select(x => x.Title).ToList() : legends;

            // The renderer and the Legend get opposite lists. For Line, the renderer gets the
            // series names and the Legend the data titles; for other coordinate charts it is the
            // reverse; pies show data titles in the Legend.
            Legend.UpdateLegends(legendValues, Materials);

            ChartRender.DataTagVisibility = dataTagVisibilityBeforeChartReload;
        }

        /// <summary>
        /// 更新图表，不插入undo
        /// </summary>
        /// <param name="datas"></param>
        /// <param name="legends"></param>
        public void UpdateChartWithoutUndoRedo(List<ChartData> datas, List<string> legends)
        {
            // Unlike the undo-aware variants, this leaves dataList, legends and Type.DisplayType
            // unchanged, so EditChart and GetSaveInfo keep reporting the stored values.
            UpdateChart(datas, legends);
        }

        public void UpdateChartWithUndoRedo(List<ChartData> datas, List<string> legends, DisplayDataType displayDataType)
        {
            // ToList makes new lists before the fields are replaced; the ChartData items
            // themselves are shared. Both dataList and legends must already be set by a full
            // UpdateChart.
            var beforeOutputData = (this.dataList.ToList(), this.legends.ToList());
            var afterOutputData = (datas.ToList(), legends.ToList());
            var beforeDisplayDataType = this.Type.DisplayType;
            var afterDisplayDataType = displayDataType;

            // Renders first and stores the new state afterwards; the data-only UpdateChart reads
            // Type and Materials but not these fields.
            UpdateChart(datas, legends);

            this.Type.DisplayType = displayDataType;
            this.dataList = datas;
            this.legends = legends;

            var undoRedo = GetUndoRedo();
            // When no undo provider is found, the change is applied but not recorded.
            undoRedo?.Insert(new ChartDataChangedOperation(this, beforeOutputData, afterOutputData, beforeDisplayDataType, afterDisplayDataType));
        }

        /// <summary>
        /// Same steps as UpdateChartWithUndoRedo, but it returns the operation, leaving the caller
        /// to insert it into an undo stack or combine it.
        /// </summary>
        public ElementOperation UpdateChart(List<ChartData> datas, List<string> legends, DisplayDataType displayDataType)
        {
            var beforeOutputData = (this.dataList.ToList(), this.legends.ToList());
            var afterOutputData = (datas.ToList(), legends.ToList());
            var beforeDisplayDataType = this.Type.DisplayType;
            var afterDisplayDataType = displayDataType;

            UpdateChart(datas, legends);

            this.Type.DisplayType = displayDataType;
            this.dataList = datas;
            this.legends = legends;

            return new ChartDataChangedOperation(this, beforeOutputData, afterOutputData, beforeDisplayDataType, afterDisplayDataType);
        }

        public void EditChart()
        {
            // Handlers receive copies, so changing the event's lists does not change the element's
            // stored data.
            RaiseEvent(new ChartEditEventArgs(EditChartDataEvent, this) { DataList = dataList.ToList(), Legends = legends.ToList() });
        }

        private IUndoRedoProvider GetUndoRedo()
        {
            return Board.GetUndoRedoProvider(this);
        }

        private void ChartRender_ChartLoaded(object sender, EventArgs e)
        {
            // Restores a font size captured by a dimension switch or by save info; 0 means none
            // was captured.
            if (Math.Abs(fontSizeBeforeSwitchDimension) > 0)
            {
                ChartRender.TextFontSize = fontSizeBeforeSwitchDimension;
            }
            // Refits the bounds around the current center. Example: center (300,200) and a 200x100
            // content rect give location (200,150).
            UpdateBoundsFromChart(false);

            // Set only by a dimension switch.
            if (isChartLoadedFirstTime)
            {
                // Recenters on the point from before the switch. Example: center (300,200) and new
                // bounds 400x300 give location (100,50).
                Location = new Point(locationBeforeSwitchDimension.X - Bounds.Width / 2, locationBeforeSwitchDimension.Y - Bounds.Height / 2);
                // The new renderer gets the stored materials again once it has loaded.
                ChartRender.SetMaterials(Materials);
                isChartLoadedFirstTime = false;
            }

            SetChartStyleByCurrentData();
        }

        private void SetChartStyleByCurrentData()
        {
            ChartRender.DataTagVisibility = dataTagVisibilityBeforeChartReload;
            ChartRender.CoordinateBrush = coordinateBrushBeforeSwitchDimension;
            // Stays null until a dimension switch or save info sets it, so until then the renderer
            // keeps its own text brush.
            if (tagForegroundBeforeChartReload != null)
                ChartRender.TextForeground = tagForegroundBeforeChartReload;
            // Null until one of the capture paths has run.
            if (backgroundViewInfo != null)
            {
                ChartRender.BackgroundColor = backgroundViewInfo.Color;
                ChartRender.BackgroundOpacity = backgroundViewInfo.Opacity;
            }
        }

        private void UpdateBoundsFromChart(bool shouldCenterChanged)
        {
            var center = Geometry2D.Center(Bounds);
            // The returned rect gives the content size and, for the shifted case, an offset from
            // the current bounds origin.
            var rect = ChartRender.UpdateChartBounds();
            var point = new Point(center.X - rect.Width / 2, center.Y - rect.Height / 2);
            if (shouldCenterChanged)
            {
                // Used after a 3D rotation: the new origin is the old origin plus the rect offset,
                // so the content keeps its place on the slide instead of staying centered.
                point = new Point(Bounds.X + rect.X, Bounds.Y + rect.Y);
            }
            // Prevents ChartElement_BoundsChanged from treating this fit as a user resize and
            // scaling the chart again.
            SetBoundsWithoutChangedEvent(new Rect(point, rect.Size));
        }

        public void SwitchToOtherDimension(bool animationVisible = true)
        {
            // Captures every visual setting first, because the rebuild below replaces the
            // renderer, and ChartLoaded restores these values onto the new one.
            locationBeforeSwitchDimension = Geometry2D.Center(Bounds);
            isChartLoadedFirstTime = true;
            dataTagVisibilityBeforeChartReload = ChartRender.DataTagVisibility;
            // The cast requires the renderer's text brush to be a SolidColorBrush.
            tagForegroundBeforeChartReload = (SolidColorBrush)ChartRender.TextForeground;
            fontSizeBeforeSwitchDimension = ChartRender.TextFontSize;
            coordinateBrushBeforeSwitchDimension = ChartRender.CoordinateBrush;
            backgroundViewInfo = new BackgroundSaveInfo()
            {
                Color = ChartRender.BackgroundColor,
                Opacity = ChartRender.BackgroundOpacity
            };
            // The camera is read only when leaving 3D; when switching from 2D, the field keeps its
            // earlier value (null if it was never set).
            if (Is3DChart)
            {
                var chart = GetChart3DRender();
                cameraPositionBeforeChartReload = chart.Chart3D.CameraController.CameraPosition;
            }

            // A new ChartTypeInfo with Is3DChart flipped is passed, so the current Type is left
            // intact until the full UpdateChart replaces it.
            UpdateChart(dataList, new ChartTypeInfo()
            {
                Type = Type.Type,
                Is3DChart = !Is3DChart,
                DisplayType = Type.DisplayType
            }, Materials, legends, cameraPositionBeforeChartReload, animationVisible);

            // Is3DChart now describes the new renderer, so this runs only when the switch went
            // from 2D to 3D.
            if (Is3DChart)
            {
                Show3DRotateCtrl(true);
            }
        }

        private IChartRender UpdatePieChart(List<ChartData> datas, ChartTypeInfo info, List<Brush> materials, Size size, Point3D? cameraPosition, bool animationVisible)
        {
            IChartRender chartRender;
            if (info.Is3DChart)
            {
                var render = new Chart3DRender(datas, info.Type, null, materials, size, cameraPosition);
                // These handlers are removed again in ClearChartContent, but only when the Type at
                // that time is 3D.
                render.ChartRotateStarted += Render3D_ChartRotateStarted;
                render.ChartRotationChanged += Render3D_ChartRotationChanged;
                ChartGrid.Children.Add(render);
                chartRender = render;
            }
            else
            {
                var render = new Chart2DRender(datas, info.Type, size, materials, null, animationVisible);
                ChartGrid.Children.Add(render);
                chartRender = render;
            }

            // The Legend is filled only while its DataSetted flag is false, so a rebuild leaves an
            // already filled legend as it is.
            if (!Legend.DataSetted)
            {
                var legendValues = datas.Select(x => x.Title).ToList();
                ShowChartLegend(legendValues);
            }
            return chartRender;
        }

        private IChartRender UpdateCoordinateChart(List<ChartData> datas, ChartTypeInfo info, List<Brush> materials, Size size, List<string> legends, Point3D? cameraPosition, bool animationVisible)
        {
            // Line charts plot their series names; other coordinate charts use the data titles as
            // the renderer's category list.
            List<string> chartRenderLegend = info.Type == Charts.Line ? legends : datas.Select(x => x.Title).ToList();

            IChartRender chartRender;
            if (info.Is3DChart)
            {
                var render = new Chart3DRender(datas, info.Type, chartRenderLegend, materials, size, cameraPosition);
                render.ChartRotateStarted += Render3D_ChartRotateStarted;
                render.ChartRotationChanged += Render3D_ChartRotationChanged;
                ChartGrid.Children.Add(render);
                chartRender = render;
            }
            else
            {
                var render = new Chart2DRender(datas, info.Type, size, materials, chartRenderLegend, animationVisible);
                ChartGrid.Children.Add(render);
                chartRender = render;
            }

            if (!Legend.DataSetted)
            {
                //显示图例。饼图或折线图图表类型显示数据类别，其他显示数据序列。
                var legenValues = info.Type == Charts.Line ? datas.Select(x => x.Title).ToList() : legends;
                // For non-line coordinate charts this shows the series names (legends), the
                // opposite of what the renderer received.
                ShowChartLegend(legenValues);
            }
            return chartRender;
        }

        /// <summary>
        /// Chart大小发生变化后重绘图表
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Chart_ChartResized(object sender, EventArgs e)
        {
            // Raised by the renderer itself; the bounds follow the new content size while the
            // top-left stays fixed.
            UpdateChartSize();
        }

        private void UpdateChartSize()
        {
            // Unlike UpdateBoundsFromChart, this keeps Bounds.Location rather than the center.
            var rect = ChartRender.UpdateChartBounds();
            SetBoundsWithoutChangedEvent(new Rect(Bounds.Location, rect.Size));
        }

        private void SetBoundsWithoutChangedEvent(Rect rect)
        {
            // Without the detach, the new bounds would reach ResizeChart and rescale a chart that
            // already has the right size.
            BoundsChanged -= ChartElement_BoundsChanged;
            this.Bounds = rect;
            BoundsChanged += ChartElement_BoundsChanged;
        }

        #region 3D绕轴旋转事件

        private void Render3D_ChartRotateStarted(object sender, EventArgs e)
        {
            var slide = Slide.GetSlide(this);
            // Selection boxes and the edit button are hidden during the drag; the rotation-changed
            // handler brings them back.
            slide.HideSelectionBoxes();
            EditDataButton.Visibility = Visibility.Collapsed;
            // Stored as the "before" camera for the undo entry created when the rotation ends.
            oldCameraPosition = GetChart3DRender()?.CameraPosition;
        }

        private void Render3D_ChartRotationChanged(object sender, EventArgs e)
        {
            // Location and legend margin are captured before the bounds move, for the undo entry.
            var beforLocation = this.Location;
            var beforeLegendMargin = Legend.Margin;

            var slide = Slide.GetSlide(this);
            // The legend's top-left is converted to slide coordinates, so after the bounds shift
            // it can be mapped back and the legend stays in the same place on the slide.
            var beforeLegendLocation = TranslatePoint(new Point(Legend.Margin.Left, Legend.Margin.Top), slide);
            // true: the new bounds follow the rotated content's offset instead of staying
            // centered.
            UpdateBoundsFromChart(true);
            slide.RefreshSelectionBoxes();
            if (!IsDisplaying)
            {
                EditDataButton.Visibility = Visibility.Visible;
            }
            beforeLegendLocation = slide.TranslatePoint(beforeLegendLocation, this);
            Legend.Margin = new Thickness(beforeLegendLocation.X, beforeLegendLocation.Y, 0, 0);
            var cameraPosition = GetChart3DRender()?.CameraPosition;
            // No undo entry is recorded unless both the start and end camera positions are known.
            if (!oldCameraPosition.HasValue || !cameraPosition.HasValue) {
                return;
            }
            GetUndoRedo()?.Insert(new RotationChangedOperation(this, oldCameraPosition.Value, cameraPosition.Value, beforLocation, Location, beforeLegendMargin, Legend.Margin));
        }

        #endregion

        public void Selected()
        {
            Show3DRotateCtrl(true);
            // The legend selection and the edit button are skipped while IsDisplaying is true.
            if (!IsDisplaying)
            {
                Legend.Selected = true;
            }

            if (!IsDisplaying)
            {
                EditDataButton.Visibility = Visibility.Visible;
            }

            // The adorner is created once and reused across selections.
            if (chartAdorn == null)
            {
                chartAdorn = new ElementAdorner(this);
            }
            var adornerLayer = AdornerLayer.GetAdornerLayer(this);
            // Without an adorner layer (for example, when the element is not in a visual tree that
            // has one), the adorner cannot be shown.
            if (adornerLayer == null) {

                return;
            }
            var adorns = adornerLayer.GetAdorners(this);

            // Checks first so the same adorner is never added twice.
            if (adorns == null || !adorns.Contains(chartAdorn))
            {
                adornerLayer.Add(chartAdorn);
            }
        }

        public void Unselected()
        {
            Show3DRotateCtrl(false);
            Legend.Selected = false;
            EditDataButton.Visibility = Visibility.Collapsed;
            var adornLay = AdornerLayer.GetAdornerLayer(this);
            // Null-safe, because the element may already be detached from any adorner layer.
            var adorners = adornLay?.GetAdorners(this);
            if (adorners != null && adorners.Contains(chartAdorn))
            {
                adornLay.Remove(chartAdorn);
            }
        }

        private void Show3DRotateCtrl(bool show)
        {
            // Has no effect for 2D charts.
            if (Is3DChart)
            {
                var chart = GetChart3DRender();
                if (chart == null) {

                    return;
                }
                if (show)
                {
                    chart.Show3DRotateCtrl();
                }
                else
                {
                    chart.Hide3DRotateCtrl();
                }
            }
        }

        private Chart3DRender GetChart3DRender()
        {
            if (!Is3DChart) {

                return null;
            }

            // A direct cast that relies on Type.Is3DChart matching the renderer built by the last
            // full UpdateChart.
            return (Chart3DRender)ChartRender;
        }

        /// <summary>
        /// 当图表参数如材质发生变化，更新图例。
        /// </summary>
        /// <param name="legends"></param>
        public void ShowChartLegend(List<string> legends)
        {
            // Uses the current Materials, so an entry's brush matches the series at the same
            // index.
            Legend.UpdateLegends(legends, Materials);
        }

        /// <summary>
        /// 使用与图表数据相同的生成策略，修改材质。
        /// </summary>
        /// <param name="materials"></param>
        public void RefreshMaterials(List<Brush> materials)
        {
            // Stored field, renderer and legend are updated together, so later rebuilds and saves
            // use the new brushes.
            Materials = materials;
            ChartRender.SetMaterials(materials);
            Legend.RefreshLegendMaterials(materials);
        }

        /// <summary>
        /// Lower bound enforced when a transform completes.
        /// </summary>
        private readonly Size minSize = new Size(200, 200);

        private void ChartElement_BoundsChanged(object sender, ValueChangedRoutedEventArgs<Rect> e)
        {
            // Changes of less than 0.01 in both width and height count as a move only, and the
            // chart is not redrawn.
            if (Math.Abs(e.OldValue.Width - e.NewValue.Width) < 0.01
                && Math.Abs(e.OldValue.Height - e.NewValue.Height) < 0.01)
            {
                return;
            }

            // During an interactive transform only a preview outline is drawn; the real redraw
            // happens in TransformCompleted, based on sizeBeforeTransform.
            if (this.GetIsTransforming())
            {
                chartAdorn.DrawBoundsPreview(Bounds.Size);
            }
            else
            {
                ResizeChart(e.OldValue.Size, e.NewValue.Size);
            }
        }

        public void TransformStarted(TransformRoutedEventArgs args)
        {
            // Baseline for the whole gesture, so one ResizeChart covers the full change.
            sizeBeforeTransform = Bounds.Size;

            Legend.Selected = false;
            EditDataButton.Visibility = Visibility.Collapsed;
        }

        public void TransformCompleted(TransformRoutedEventArgs args)
        {
            // Removes the bounds preview drawn during the gesture.
            chartAdorn?.ClearValue();

            if (!IsDisplaying)
            {
                Legend.Selected = true;
            }

            var size = Size;

            if (size.Width < minSize.Width || size.Height < minSize.Height)
            {
                // Each side below 200 is raised to 200; for example, 150x300 becomes 200x300.
                var newSize = new Size(Math.Max(size.Width, minSize.Width), Math.Max(size.Height, minSize.Height));

                // A 3D pie keeps the aspect ratio from before the transform instead. Example:
                // 300x400 shrunk to 150 wide becomes 200 x 266.67.
                if (Type.Is3DChart && ChartExtension.IsPie(Type.Type))
                {
                    if (size.Width < minSize.Width)
                    {
                        newSize = new Size(minSize.Width, minSize.Width * sizeBeforeTransform.Height / sizeBeforeTransform.Width);
                    }
                    else
                    {
                        newSize = new Size(minSize.Height * sizeBeforeTransform.Width / sizeBeforeTransform.Height, minSize.Height);
                    }
                }

                Width = newSize.Width;
                Height = newSize.Height;

                // The offset from MainGrid for the old and clamped sizes is added to Location.
                Location += MainGrid.GetLocationOffsetIfElementCannotBeTooSmall(size, Size);
            }

            if (!IsDisplaying)
            {
                EditDataButton.Visibility = Visibility.Visible;
            }

            // Moves and rotations end here; only scaling redraws the chart.
            if (!args.PrimaryBehavior.IsScaling())
            {
                return;
            }
            ResizeChart(sizeBeforeTransform, Bounds.Size);
        }

        /// <summary>
        /// 变换完成后根据图表大小变化重绘图表。
        /// </summary>
        /// <param name="oldSize"></param>
        /// <param name="newSize"></param>
        private void ResizeChart(Size oldSize, Size newSize)
        {
            //变换后去除所有的拉伸因素得到比例系数再变换
            var ratioWidth = newSize.Width / oldSize.Width;
            // Ratios relative to the old size: 400x300 to 600x150 gives 1.5 and 0.5. An old
            // dimension of 0 gives an infinite or NaN ratio, which is passed on as is.
            var ratioHeight = newSize.Height / oldSize.Height;
            ChartRender.ResizeChart(ratioWidth, ratioHeight);
            Legend.RefreshMarginFromBoundsChanged(newSize, oldSize);
            // chartInitSize is scaled by the same ratios (400x300 becomes 600x150), so later
            // rebuilds and saves use the resized base size.
            this.chartInitSize = new Size(this.chartInitSize.Width * ratioWidth, this.chartInitSize.Height * ratioHeight);
        }

        public ChartSaveInfo GetSaveInfo()
        {
            // A camera position is saved only for 3D charts.
            var point = Is3DChart ? GetChart3DRender().CameraPosition : (Point3D?)null;
            var chartInfo = new ChartSaveInfo()
            {
                Data = dataList.ToChartDataSaveInfo((SolidColorBrush)ChartRender.TextForeground, ChartRender.TextFontSize),
                Legend = ChartExtension.GetLegendSaveInfo(Legend, legends),
                CameraPosition = point,
                ChartType = Type.Type,
                DataType = Type.DisplayType,
                Is3DChart = Is3DChart,
                Materials = Materials.Select(x => new MaterialSaveInfo() { MaterialBrush = x }).ToList(),
                ChartInitSize = chartInitSize,
                Background = new BackgroundSaveInfo()
                {
                    Color = ChartRender.BackgroundColor,
                    Opacity = ChartRender.BackgroundOpacity
                },
                DataTagVisible = ChartRender.DataTagVisibility == Visibility.Visible,
                CoordinateSkin = new CoordinateSkinSaveInfo()
                {
                    CoordinateBrush = ChartRender.CoordinateBrush
                }
            };

            return chartInfo;
        }

        public void SetSaveInfo(ChartSaveInfo saveInfo)
        {
            // Only an empty element takes save info; if a renderer is already present, the call
            // does nothing.
            if (ChartGrid.Children.Count > 0)
            {
                return;
            }

            Point3D? cameraPosition = null;

            if (saveInfo.CameraPosition != null)
            {
                cameraPosition = saveInfo.CameraPosition;
            }
            // Removes the default legend layout, because Legend.SetSaveInfo below restores the
            // saved one.
            Loaded -= ChartElement_Loaded;

            // Set before UpdateChart, so the saved base size is used instead of the current
            // Bounds.
            this.chartInitSize = saveInfo.ChartInitSize;

            var dataInfoList = saveInfo.Data.ToChartData();

            var legends = saveInfo.Legend.Contents.Select(x => x.Text).ToList();

            var materials = saveInfo.Materials.Select(x => (Brush)x.MaterialBrush).ToList();

            var chartType = new ChartTypeInfo()
            {
                Type = saveInfo.ChartType,
                Is3DChart = saveInfo.Is3DChart,
                DisplayType = saveInfo.DataType == DisplayDataType.None ? DisplayDataTypeHelper.GetDefaultDisplayDataType(saveInfo.ChartType) : saveInfo.DataType,
            };
            // Animation is off when restoring.
            UpdateChart(dataInfoList, chartType, materials, legends, cameraPosition, false);

            // Runs after UpdateChart, so the saved legend state overrides what ShowChartLegend
            // produced.
            Legend.SetSaveInfo(saveInfo.Legend);
            Legend.IsLocked = saveInfo.IsLocked;

            SetStyleDataFromSaveInfo(saveInfo);
        }

        private void SetStyleDataFromSaveInfo(ChartSaveInfo saveInfo)
        {
            dataTagVisibilityBeforeChartReload = saveInfo.DataTagVisible ? Visibility.Visible : Visibility.Collapsed;

            // Only a storage ColorBrush is used; any other brush leaves the current axis brush
            // unchanged.
            if (saveInfo.CoordinateSkin.CoordinateBrush is Sytazo.Storage.Standard.ColorBrush)
            {
                coordinateBrushBeforeSwitchDimension = (SolidColorBrush)saveInfo.CoordinateSkin.CoordinateBrush;
            }

            // Text style comes from the first data item's title; with no data, the earlier values
            // remain.
            if (saveInfo.Data != null && saveInfo.Data.Count > 0)
            {
                tagForegroundBeforeChartReload = (SolidColorBrush)saveInfo.Data.First().Title.Foreground;
                fontSizeBeforeSwitchDimension = saveInfo.Data.First().Title.FontSize;
            }

            // Applied now and kept in the field, so ChartRender_ChartLoaded applies it again after
            // loading.
            if (Math.Abs(fontSizeBeforeSwitchDimension) > 0)
                ChartRender.TextFontSize = fontSizeBeforeSwitchDimension;

            backgroundViewInfo = saveInfo.Background;

            // Applies the style at once; ChartRender_ChartLoaded repeats this on the loaded
            // renderer.
            SetChartStyleByCurrentData();
        }

        protected override Geometry GetLayoutClip(Size layoutSlotSize)
        {
            // Returning null turns off layout clipping, so the legend, placed above the element
            // with a negative top margin, stays visible.
            return null;
        }

        /// <summary>
        /// Pie charts allow moving, anchor move and anchor rotate only; other charts allow every
        /// transform except Rotate.
        /// </summary>
        public PermittedTransforms PermittedTransform => ChartExtension.IsPie(Type.Type) ? PermittedTransforms.Move | PermittedTransforms.AnchorMove | PermittedTransforms.AnchorRotate : PermittedTransforms.All & ~ PermittedTransforms.Rotate;

        public void IsLockedPropertyChanged(ValueChangeEventArgs<bool> args)
        {
            // The legend's lock follows the element's lock.
            Legend.IsLocked = args.NewValue;
        }

        public void OnKeyPress(KeyEventArgs e)
        {
        }

        public void OnPreviewKeyPress(KeyEventArgs e)
        {
            // Delete or Backspace while a single legend entry is being edited hides the whole
            // legend instead of reaching other handlers.
            if (e.Key == Key.Delete || e.Key == Key.Back)
            {
                if (Legend.IsSingleEdited && (LegendVisibility == Visibility.Visible))
                {
                    LegendVisibility = Visibility.Collapsed;
                    var slide = Slide.GetSlide(this);
                    // Without a slide, the legend stays hidden but no undo entry is recorded.
                    if (slide == null) {

                        return;
                    }
                    // Records the change from Visible to Collapsed for this one chart, so undo can
                    // show the legend again.
                    GetUndoRedo().Insert(new ContentVisibilityChangedOperation(slide, new List<ChartElement> { this }, new List<Visibility> { Visibility.Visible }, Visibility.Collapsed, true));
                    slide.RefreshSelectionBoxes();
                    // Selects the chart again and marks the key handled, so the key does not also
                    // act on the chart or slide.
                    this.InnerSelect(this, this);
                    e.Handled = true;
                }
            }
        }

        public void OnKeyRelease(KeyEventArgs e)
        {
        }

        public void OnPreviewKeyRelease(KeyEventArgs e)
        {
        }
    }
}
