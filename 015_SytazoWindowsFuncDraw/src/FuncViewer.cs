/*
 * Hosts an interactive function plot: a template part named RootGrid sits inside a canvas and is
 * moved around to pan the view, while FuncMesh holds the grid spacing, visible bounds and board
 * size that the plotted functions read. Mouse drags pan the grid within limits that
 * PositionChecker enforces, and the wheel or a pinch steps the zoom through BasicSize and the tick
 * step. Canvas.Left and Canvas.Top of the grid always move opposite to FuncMesh.VisualBounds.X and
 * Y, so the two must be changed together. Functions are children of FuncContainer; when rich
 * functions are added, their intersections with existing ones are computed and attached as cross
 * markers. Save info captures the mesh, bounds and functions, and restoring clears the viewer
 * first, then re-applies them in that order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using Sytazo.Linq;
using Sytazo.Storage;
using Sytazo.Windows.Input;
using Sytazo.Windows.Mathematics.Geometries;
namespace Sytazo.Windows.FuncDraw
{
    /// <summary>
    /// 变函数观察器
    /// </summary>
    public class FuncViewer : Control, ISavable<FuncViewerSaveInfo>
    {
        /// <summary>
        /// Backing delegate for FuncViewDragCompleted; it is raised from the drag-completed
        /// callback that the constructor attaches to the tap source.
        /// </summary>
        private EventHandler _funcViewDragCompleted;

        /// <summary>
        /// 函数视窗拖拽完成事件。
        /// </summary>
        public event EventHandler FuncViewDragCompleted
        {
            add
            {
                _funcViewDragCompleted += value;
            }
            remove { _funcViewDragCompleted -= value; }
        }

        /// <summary>
        /// 网格容器
        /// </summary>
        public FuncMesh FuncMesh { get; set; }

        /// <summary>
        /// 函数容器
        /// </summary>
        public Grid FuncContainer { get; set; }

        /// <summary>
        /// 挂载画布
        /// </summary>
        public AttachCanvas AttachContainer { get; set; }

        /// <summary>
        /// 文本层
        /// </summary>
        public TextLayer TextLayer { get; set; }

        /// <summary>
        /// Clamps the grid's Canvas position while dragging. Its limits stay unbounded until
        /// OnLoaded sets them from the viewer and grid sizes.
        /// </summary>
        private PositionChecker Checker { get; set; }

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static FuncViewer()
        {
            // Defaults to true; CanInteractiveChanged passes the new value to the IsEnabled of the
            // viewer, the mesh and every function.
            CanInteractiveProperty = DependencyProperty.Register("CanInteractive", typeof(bool), typeof(FuncViewer), new PropertyMetadata(true, CanInteractiveChanged));
            // Makes the control pick up its theme style by type, and that style's template must
            // contain the RootGrid part that OnApplyTemplate looks for.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FuncViewer), new FrameworkPropertyMetadata(typeof(FuncViewer)));
        }

        /// <summary>
        /// Cumulative pinch expansion length at the last zoom step, so a pinch triggers another
        /// step only after it changes by more than 0.8.
        /// </summary>
        private double _lastStretch;

        /// <summary>
        /// Number of BasicSize steps allowed before the tick step changes. ScaleFuncViewer sets it
        /// to 9 for a step of 2 (wheel and ScaleViewer) and to 19 otherwise (pinch with step 1).
        /// </summary>
        private int _canvasScaleStep = 9;

        /// <summary>
        /// Position within the current tick step, from 0 up to _canvasScaleStep. Zooming in counts
        /// up and zooming out counts down; when a boundary is crossed, the tick step changes and
        /// BasicSize is reset.
        /// </summary>
        private int _funcViewerScaleCount;
        /// <summary>
        /// Timestamp of the previous wheel event, with -1 meaning none yet. Despite its name, only
        /// OnMouseWheel reads and writes it.
        /// </summary>
        private int _lastDragCompleted = -1;

        /// <summary>
        /// True while the TranslateView storyboard runs; it blocks a second translation and tells
        /// GetSaveInfo to finish the pending one first.
        /// </summary>
        private bool _inTranslating;

        private Storyboard _translatingStoryboard;

        /// <summary>
        /// Vector of the translation in progress, which VerifySaveInfoWhenAnimation applies when it
        /// cuts the animation short.
        /// </summary>
        private Vector _lastViewTranslate = new Vector(0, 0);

        /// <summary>
        /// 构造函数
        /// </summary>
        public FuncViewer()
        {
            // The mesh is created first because TextLayer and AttachCanvas both take it, and
            // AttachCanvas also takes the text layer.
            FuncMesh = new FuncMesh();
            FuncContainer = new Grid();
            TextLayer = new TextLayer(FuncMesh);
            AttachContainer = new AttachCanvas(FuncMesh, TextLayer);
            Checker = new PositionChecker();
            // Layout-dependent positioning waits for Loaded because ActualWidth and ActualHeight
            // are only known then.
            Loaded += OnLoaded;
            MouseWheel += OnMouseWheel;
            IsManipulationEnabled = true;
            // Touch manipulation drives only pinch zoom here; panning comes from the drag source
            // below.
            DeviceManipulationInputSource inputSource = new DeviceManipulationInputSource(this);
            inputSource.ManipulationDelta += OnManipulationDelta;
            inputSource.ManipulationStarting += OnManipulationStarting;
            inputSource.ManipulationCompleted += OnManipulationCompleted;
            var tapSource = new DeviceInputDragTapSource(this,
                new DeviceInputDoubleDifferentialValue(1, 16, 4),
                false);
            // The drag-started handler does nothing; the delta handler pans, and completion only
            // raises FuncViewDragCompleted.
            tapSource.Attach(DragStartedHandler,
                DragDeltaHandler,
                (o, e) =>
                {
                    _funcViewDragCompleted?.Invoke(this, EventArgs.Empty);
                });
        }

        // 拖动函数视窗
        private void DragDeltaHandler(object o, DeviceInputDragEventArgs e)
        {
            // Pen input is ignored by all the pointer handlers in this class.
            if (e.VirtualType == VirtualDeviceType.Pen)
            {
                return;
            }

            // 动画进行时不可以进行其他操作
            if (
                FuncContainer.Children.OfType<NormalFunc>()
                    .Any(x => x.InAnimation)
            )
            {
                return;
            }

            // Offset since the previous delta event, so each call moves the grid by a small
            // increment from where it currently is.
            var offset = e.OffsetToLast;

            // 关于 FuncViewer 的偏移需要通知 FuncMesh 进行更改
            var lastPoint = new Point(Canvas.GetLeft(_rootGrid), Canvas.GetTop(_rootGrid));
            var left = lastPoint.X + offset.X;
            var top = lastPoint.Y + offset.Y;
            // Clamping keeps at least part of the grid under the viewer's centre; see OnLoaded for
            // the limits.
            var validateLocation = Checker.GetValidatedPosition(left, top);
            _rootGrid.SetValue(Canvas.LeftProperty, validateLocation.X);
            _rootGrid.SetValue(Canvas.TopProperty, validateLocation.Y);
            // The visible rectangle starts at the negated Canvas position. For example, a grid at
            // Left -600 shows board X from 600 to 600 plus ActualWidth.
            FuncMesh.VisualBounds = new Rect(-validateLocation.X, -validateLocation.Y, ActualWidth,
                ActualHeight);
        }

        private void DragStartedHandler(object o, DeviceInputDragEventArgs e)
        {
        }

        private void OnManipulationStarting(object o, DeviceManipulationStartingEventArgs elementManipulationStartingEventArgs)
        {
            // Pen contacts are left unhandled so WPF's own manipulation handling is not altered
            // for them.
            if (elementManipulationStartingEventArgs.VirtualType == VirtualDeviceType.Pen)
            {
                return;
            }

            var startingEventArgs = elementManipulationStartingEventArgs.OriginEventArgs;
            // Setting the container to this control makes the manipulation coordinates relative to
            // the viewer, and All enables translate, rotate and scale data.
            startingEventArgs.ManipulationContainer = this;
            startingEventArgs.Mode = ManipulationModes.All;
            startingEventArgs.Handled = true;
        }

        private void OnManipulationDelta(object o, DeviceManipulationDeltaEventArgs elementManipulationDeltaEventArgs)
        {
            if (elementManipulationDeltaEventArgs.VirtualType == VirtualDeviceType.Pen)
            {
                return;
            }

            var deltaEventArgs = elementManipulationDeltaEventArgs.OriginEventArgs;
            // 缩放、拖动是不同的操作。

            if (Math.Abs(deltaEventArgs.CumulativeManipulation.Expansion.Length - _lastStretch) > 0.8 &&
                deltaEventArgs.Manipulators.Count() > 1)
            {
                _lastStretch = deltaEventArgs.CumulativeManipulation.Expansion.Length;
                // A step of 1 makes ScaleFuncViewer use 19 sub-steps per tick change instead of 9.
                ScaleFuncViewer(deltaEventArgs.DeltaManipulation.Scale.X > 1, 1);
            }

            deltaEventArgs.Handled = true;
        }

        private void OnManipulationCompleted(object o, DeviceManipulationCompletedEventArgs elementManipulationCompletedEventArgs)
        {
            if (elementManipulationCompletedEventArgs.VirtualType == VirtualDeviceType.Pen)
            {
                return;
            }

            elementManipulationCompletedEventArgs.OriginEventArgs.Handled = true;
        }

        private void OnMouseWheel(object o, MouseWheelEventArgs e)
        {
            // Ctrl+wheel is left unhandled so that other handlers can use it.
            if (Keyboard.Modifiers.HasFlag(ModifierKeys.Control))
            {
                return;
            }

            // Wheel events less than 100 ms after the previous one still zoom but do not call
            // OnFuncviewerScaled, so a fast scroll reports only its first step. For example,
            // events at 1000, 1050 and 1300 report at 1000 and 1300 but not at 1050.
            if (_lastDragCompleted != -1 && e.Timestamp - _lastDragCompleted < 100)
            {
                _lastDragCompleted = e.Timestamp;
                ScaleFuncViewer(e.Delta > 0, reportEvent: false);
            }
            else
            {
                _lastDragCompleted = e.Timestamp;
                ScaleFuncViewer(e.Delta > 0);
            }

            e.Handled = true;
        }

        /// <summary>
        /// 缩放相关操作
        /// </summary>
        /// <param name="scale"></param>
        /// <param name="basicSizeStep"></param>
        /// <param name="reportEvent"></param>
        private void ScaleFuncViewer(bool scale,double basicSizeStep = 2, bool reportEvent = true)
        {
            // The callback fires before the mesh changes and receives only the direction.
            if (reportEvent)
            {
                OnFuncviewerScaled?.Invoke(scale);
            }

            // The step is compared with a tolerance because it is a double; exactly 2 selects 9
            // sub-steps, any other step selects 19.
            _canvasScaleStep = Math.Abs(basicSizeStep - 2) < 0.0001 ? 9 : 19;
            if (scale)
            {
                // 放大刻度线
                if (_funcViewerScaleCount == _canvasScaleStep)
                {
                    var newTag = GetNextConfig(FuncMesh.GraduationTagValueStep.Width, true);
                    FuncMesh.GraduationTagValueStep = new Size(newTag, newTag);
                    // After a tick change on zoom-in, BasicSize restarts at 20 and the count at 0,
                    // the bottom of the range.
                    FuncMesh.BasicSize = new Size(20, 20);
                    _funcViewerScaleCount = 0;
                    return;
                }

                // 放大基准长度

                var newBaseSize = FuncMesh.BasicSize.Width + basicSizeStep;
                FuncMesh.BasicSize = new Size(newBaseSize, newBaseSize);
                _funcViewerScaleCount++;
            }
            else
            {
                // 缩小刻度线
                if (_funcViewerScaleCount == 0)
                {
                    // 此时应该把刻度线缩小，把基准长度拉到标准尺寸的一倍
                    var newTag = GetNextConfig(FuncMesh.GraduationTagValueStep.Width, false);
                    FuncMesh.GraduationTagValueStep = new Size(newTag, newTag);
                    FuncMesh.BasicSize = new Size(38, 38);
                    _funcViewerScaleCount = _canvasScaleStep;
                    return;
                }

                // 缩小基准长度

                var newBaseSize = FuncMesh.BasicSize.Width - basicSizeStep;
                FuncMesh.BasicSize = new Size(newBaseSize, newBaseSize);
                _funcViewerScaleCount--;
            }
        }

        /// <summary>
        /// Optional callback raised by ScaleFuncViewer with the zoom direction, true meaning zoom
        /// in. Wheel events within 100 ms of the previous one do not raise it.
        /// </summary>
        public Action<bool> OnFuncviewerScaled;

        /// <summary>
        /// 根据当前刻度线的数值决定更改刻度线的幅度。
        /// </summary>
        /// <param name="currentTagValue"></param>
        /// <param name="scale"></param>
        /// <returns></returns>
        private double GetNextConfig(double currentTagValue, bool scale)
        {
            double actionValue = 1;
            // Tests whether the value is 5 times a power of ten. For example, 50/5 = 10, whose log
            // is exactly 1, so zooming in gives 50 * 0.4 = 20.
            var simpleLogValue = Math.Log10(currentTagValue / 5);
            // Math.Round on the logarithm tests for an integer exponent. The tolerance absorbs
            // floating-point error in Log10 and in the products above.
            if (Math.Abs(simpleLogValue - Math.Round(simpleLogValue)) < FuncContext.Epsilon)
            {
                if (scale)
                {
                    actionValue = currentTagValue * 0.4;
                }
                else
                {
                    actionValue = currentTagValue * 2;
                }
            }

            // Tests whether the value is 2 times a power of ten. For example, 20/2 = 10 matches,
            // giving 10 when zooming in and 50 when zooming out.
            var log = Math.Log10(currentTagValue / 2);
            if (Math.Abs(log - Math.Round(log)) < FuncContext.Epsilon)
            {
                if (scale)
                {
                    actionValue = currentTagValue * 0.5;
                }
                else
                {
                    actionValue = currentTagValue * 2.5;
                }
            }

            // Tests whether the value is a power of ten. For example, log10(10) = 1 matches,
            // giving 5 when zooming in and 20 when zooming out.
            var logValue = Math.Log10(currentTagValue);
            if (Math.Abs(logValue - Math.Round(logValue)) < FuncContext.Epsilon)
            {
                // 现在的刻度是10的幂
                if (scale)
                {
                    actionValue = currentTagValue * 0.5;
                }
                else
                {
                    actionValue = currentTagValue * 2;
                }
            }

            return actionValue;
        }

        /// <summary>
        /// 函数视窗的位置决定逻辑不输入 Canvas 命中检测逻辑，因此需要在挂载后修改函数视窗位置便于保持 0.0 在界面中心
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // An all-zero VisualBounds means no bounds have been set yet, for example by
            // SetSaveInfo, so the grid is centred. Bounds that were already restored are kept.
            if (FuncMesh.VisualBounds == new Rect(0, 0, 0, 0))
            {
                // 尝试应用模板
                // 否则时序会被打乱
                if (_rootGrid == null)
                {
                    // Loaded can come before the template is applied, and _rootGrid is only set in
                    // OnApplyTemplate.
                    ApplyTemplate();
                }

                if (_rootGrid != null)
                {
                    // Example: a grid of width 2000 in a viewer of width 800 gives an offset of
                    // 600, so Canvas.Left becomes -600 and the visible X range is 600 to 1400,
                    // centred on the grid.
                    var offsetLeft = _rootGrid.Width / 2 - ActualWidth / 2;
                    var offsetTop = _rootGrid.Height / 2 - ActualHeight / 2;
                    _rootGrid.SetValue(Canvas.LeftProperty, -offsetLeft);
                    _rootGrid.SetValue(Canvas.TopProperty, -offsetTop);
                    FuncMesh.VisualBounds = new Rect(offsetLeft, offsetTop, ActualWidth, ActualHeight);
                }
            }

            if (_rootGrid != null)
            {
                // Lets the grid move until its own edge reaches the viewer's centre. With the same
                // example the left limits are 400 and 400 - 2000 = -1600. This runs on every load,
                // so the limits follow the current sizes.
                Checker.MaxLeft = ActualWidth / 2;
                Checker.MinLeft = ActualWidth / 2 - _rootGrid.Width;
                Checker.MaxTop = ActualHeight / 2;
                Checker.MinTop = ActualHeight / 2 - _rootGrid.Height;
            }
        }

        /// <summary>
        /// 修改画布的可见区域
        /// </summary>
        /// <param name="bounds"></param>
        private void SetVisualBoundsInner(Rect bounds)
        {
            // Called from SetSaveInfo, which can run before the control is loaded, so the template
            // may need to be applied first.
            if (_rootGrid == null)
            {
                ApplyTemplate();
            }

            // The Canvas offset is the negated bounds origin, the same relation that the drag
            // handler and OnLoaded keep.
            _rootGrid.SetValue(Canvas.LeftProperty, -bounds.X);
            _rootGrid.SetValue(Canvas.TopProperty, -bounds.Y);
            FuncMesh.VisualBounds = bounds;
        }

        /// <summary>
        /// 添加内部函数方法
        /// </summary>
        /// <param name="saveInfo"></param>
        private void AddFuncInternal(FuncViewerSaveInfo saveInfo)
        {
            // Rebuilds each saved function according to its FunctionType. If the save info object
            // does not have the class that its type expects, or the type is UnKnown, func stays
            // null and that entry is skipped. Unlisted type values fall back to a plain RichFunc.
            foreach (var functionInfo in saveInfo.FunctionCollection)
            {
                RichFunc func = null;
                switch (functionInfo.FunctionType)
                {
                    case FunctionType.Normal:
                    {
                        if (!(functionInfo is NormalFuncSaveInfo tempInfo))
                        {
                            break;
                        }

                        func = new RichFunc(tempInfo.FunctionString, FuncMesh, AttachContainer);
                        // The ID is also applied generically below when it is not empty; this
                        // assignment additionally carries an empty ID for the Normal type.
                        func.ID = tempInfo.ID;
                    }
                        break;
                    case FunctionType.YiCi:
                    {
                        if (!(functionInfo is YiCiFuncSaveInfo tempInfo))
                        {
                            break;
                        }

                        // The one-variable, two-variable and FanBiLi kinds get a fresh Anchor and
                        // their saved factors; the expression string is passed as well.
                        func = new YiCiFunc(tempInfo.FunctionString, FuncMesh, new Anchor(), AttachContainer,
                            tempInfo.FactorA,
                            tempInfo.FactorB);
                    }
                        break;
                    case FunctionType.ErCi:
                    {
                        if (!(functionInfo is ErCiFuncSaveInfo tempInfo))
                        {
                            break;
                        }

                        func = new ErCiFunc(tempInfo.FunctionString, FuncMesh, new Anchor(), AttachContainer,
                            tempInfo.FactorA,
                            tempInfo.FactorB,
                            tempInfo.FactorC);
                    }
                        break;
                    case FunctionType.FanBiLi:
                    {
                        if (!(functionInfo is FanBiLiSaveInfo tempInfo))
                        {
                            break;
                        }

                        func = new FanBiLiFunc(tempInfo.FunctionString, FuncMesh, new Anchor(), AttachContainer);
                    }
                        break;
                    case FunctionType.SanJiao:
                    {
                        if (!(functionInfo is SanJiaoFuncSaveInfo tempInfo))
                        {
                            break;
                        }

                        func = new SanJiaoFunc(tempInfo.FunctionString, FuncMesh, AttachContainer);
                    }
                        break;
                    case FunctionType.UnKnown:
                        break;
                    default:
                        func = new RichFunc(functionInfo.FunctionString, FuncMesh, AttachContainer);
                        break;
                }

                if (func != null)
                {
                    // The saved brush and non-empty ID override the defaults after construction,
                    // for every function kind.
                    if (functionInfo.FuncBrush != null)
                    {
                        func.NormalBrush = (System.Windows.Media.Brush)functionInfo.FuncBrush;
                    }

                    if (!string.IsNullOrEmpty(functionInfo.ID))
                    {
                        func.ID = functionInfo.ID;
                    }

                    // Goes through AddRichFunc, so cross points with the functions already
                    // restored are computed as each one is added.
                    AddRichFunc(func);
                }
            }
        }

        /// <summary>
        /// 需要同步修改刻度线信息的插入方法
        /// </summary>
        /// <param name="index"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        private bool InsertFuncAtWithGraduationTagScale(int index, NormalFunc func)
        {
            FuncContainer.Children.Insert(index, func);
            func.Show();
            return true;
        }


        /// <summary>
        /// Inserts a rich function and then recomputes, for each other rich function that shows
        /// cross points, its intersections with the new function over the full board width.
        /// </summary>
        private bool InsertFuncAt(int index, RichFunc func)
        {
            if (!InsertFuncAtWithGraduationTagScale(index, func))
            {
                return false;
            }

            foreach (var existFunc in FuncContainer.Children.OfType<RichFunc>()
                .Except(new[] { func }))
            {
                // The found ranges are cleared first, so functions that do not show cross points
                // end up with a zero range.
                existFunc.LeftFoundRange = 0;
                existFunc.RightFoundRange = 0;
                if (existFunc.IsShowCrossPoint)
                {
                    // The search range is half the board width converted to function units,
                    // symmetric about x = 0.
                    var rightRange = FuncMesh.BoardSize.Width / 2 * FuncHelper.GetPixValue(FuncMesh);
                    var leftRange = -rightRange;
                    FuncHelper.GetCrossPointsOfFuncs(func, existFunc, FuncMesh, leftRange, rightRange)
                        .ForEach(x =>
                        {
                            // Each intersection is attached to both functions, so either one can
                            // later remove it.
                            func.AttachCrossCake(x);
                            existFunc.AttachCrossCake(x);
                        });
                    existFunc.LeftFoundRange = leftRange;
                    existFunc.RightFoundRange = rightRange;
                }
            }

            return true;
        }

        private int GetCenterPointIndex(NormalFunc func)
        {
            // Integer division: 1000 points give 500 - 100 = 400, which is above 100, so 400 is
            // returned; 300 points give 150 - 100 = 50, so the plain middle, 150, is returned
            // instead.
            if (func.AllPoints.Count / 2 - 100 > 100)
            {
                return func.AllPoints.Count / 2 - 100;
            }

            return func.AllPoints.Count / 2;
        }

        /// <summary>
        /// If a TranslateView animation is running, it jumps to the animation's end state. This
        /// keeps GetSaveInfo from saving bounds that are partway through the move.
        /// </summary>
        private void VerifySaveInfoWhenAnimation()
        {
            if (!_inTranslating)
            {
                return;
            }

            // Stopping the storyboard removes its animated values, so Canvas.Left and Top read
            // back the position from before the translation, to which the stored vector is then
            // added.
            _translatingStoryboard.Stop();
            var rootLeft = double.Parse(_rootGrid.GetValue(Canvas.LeftProperty).ToString());
            var rootTop = double.Parse(_rootGrid.GetValue(Canvas.TopProperty).ToString());

            _rootGrid.SetValue(Canvas.LeftProperty, rootLeft + _lastViewTranslate.X);
            _rootGrid.SetValue(Canvas.TopProperty, rootTop + _lastViewTranslate.Y);
            // Bounds move opposite to the Canvas offset, the same update that the Completed
            // handler performs.
            FuncMesh.VisualBounds = new Rect(FuncMesh.VisualBounds.Location - _lastViewTranslate,
                FuncMesh.VisualBounds.Size);
            _inTranslating = false;
        }

        /// <summary>
        /// Pans the view by the vector over 600 ms with an exponential ease-out. A positive X moves
        /// the grid right and the visible bounds left. Calls are ignored while a translation is
        /// already running.
        /// </summary>
        private void TranslateView(Vector vector)
        {
            if (_inTranslating)
            {
                return;
            }

            _inTranslating = true;
            _lastViewTranslate = vector;
            // The arrow is hidden during the animation and shown again in the Completed handler.
            FuncMesh.HideArrow();
            var exponentialEaseOut = new ExponentialEase
            {
                EasingMode = EasingMode.EaseOut
            };
            Duration duration = new Duration(TimeSpan.FromMilliseconds(600));
            // 视窗和刻度线分别做动画不现实，还是全体 Func 一起处理动画效果
            double oldLeft = double.Parse(_rootGrid.GetValue(Canvas.LeftProperty).ToString());
            double oldTop = double.Parse(_rootGrid.GetValue(Canvas.TopProperty).ToString());


            double left = oldLeft + vector.X;
            double top = oldTop + vector.Y;

            // 不需要考虑靠近边缘的情况，该情况已经由 Checker 解决
            _translatingStoryboard = new Storyboard();
            var leftAnimation = new DoubleAnimation
            {
                Duration = duration,
                EasingFunction = exponentialEaseOut,
                From = oldLeft,
                To = left
            };

            Storyboard.SetTarget(leftAnimation, _rootGrid);
            // The attached-property path syntax with parentheses is needed to animate Canvas.Left
            // on the grid.
            Storyboard.SetTargetProperty(leftAnimation, new PropertyPath("(Canvas.Left)"));
            _translatingStoryboard.Children.Add(leftAnimation);

            var topAnimation = new DoubleAnimation
            {
                Duration = duration,
                EasingFunction = exponentialEaseOut,
                From = oldTop,
                To = top
            };

            Storyboard.SetTarget(topAnimation, _rootGrid);
            Storyboard.SetTargetProperty(topAnimation, new PropertyPath("(Canvas.Top)"));
            _translatingStoryboard.Children.Add(topAnimation);

            _translatingStoryboard.Children.Add(leftAnimation);
            _translatingStoryboard.Children.Add(topAnimation);
            _translatingStoryboard.Completed += (sender, args) =>
            {
                // Removing the animations is required before SetValue; otherwise the storyboard's
                // held end value would keep overriding the local value.
                _rootGrid.BeginAnimation(Canvas.LeftProperty, null);
                _rootGrid.BeginAnimation(Canvas.TopProperty, null);
                _rootGrid.SetValue(Canvas.LeftProperty, left);
                _rootGrid.SetValue(Canvas.TopProperty, top);
                FuncMesh.ShowArrow();

                // 通过坐标轴尺寸变动修改视窗位置方法与在便于计算并改变函数视窗尺寸的计算方法中，精度存在差异，导出文件时 VisualBounds 信息不准确
                // 在此处进行一次处理，尽可能使 VisualBounds 在完成动画时精确
                FuncMesh.VisualBounds = new Rect(FuncMesh.VisualBounds.Location - vector,
                    FuncMesh.VisualBounds.Size);
                _inTranslating = false;
            };

            _translatingStoryboard.Begin();
        }

        //查找模板的根 Grid
        private Grid _rootGrid;

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // RootGrid is required: positioning, dragging and translation all move this element.
            _rootGrid = Template.FindName("RootGrid", this) as Grid;
            if (_rootGrid == null)
            {
                throw new InvalidOperationException("RootGrid can not be null");
            }
        }

        #region 可交互 CanInteractive

        /// <summary>
        /// 是否可交互 CanInteractive 的依赖属性。
        /// </summary>
        public static readonly DependencyProperty CanInteractiveProperty;

        /// <summary>
        /// 是否可交互。可交互：用户鼠标/触摸可对视窗、函数进行交互操作；不可交互：无法交互。
        /// </summary>
        public bool CanInteractive
        {
            get { return (bool)GetValue(CanInteractiveProperty); }
            set { SetValue(CanInteractiveProperty, value); }
        }

        /// <summary>
        /// Applies CanInteractive to the viewer, the mesh and each function currently shown.
        /// Functions added later are not changed by this callback.
        /// </summary>
        private static void CanInteractiveChanged(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            var src = dependencyObject as FuncViewer;
            if (src != null)
            {
                if ((bool)e.NewValue)
                {
                    src.IsEnabled = true;
                    src.FuncMesh.IsEnabled = true;
                    src.Funcs.ForEach(x => x.IsEnabled = true);
                }
                else
                {
                    src.IsEnabled = false;
                    src.FuncMesh.IsEnabled = false;
                    src.Funcs.ForEach(x => x.IsEnabled = false);
                }
            }
        }

        #endregion

        /// <summary>
        /// Clamps a desired Canvas position into [Min, Max] on each axis. Before limits are set,
        /// the range is the whole double range, so nothing is clamped.
        /// </summary>
        private class PositionChecker
        {
            public double MaxLeft { get; set; } = double.MaxValue;

            public double MinLeft { get; set; } = double.MinValue;

            public double MaxTop { get; set; } = double.MaxValue;

            public double MinTop { get; set; } = double.MinValue;

            public Point GetValidatedPosition(double desiredLeft, double desiredTop)
            {
                double EnsureWithin(double target, double min, double max)
                {
                    // Example: with limits -1600 and 400, a desired 500 becomes 400 and a desired
                    // -2000 becomes -1600.
                    return Math.Min(Math.Max(target, min), max);
                }

                // Inverted limits throw rather than clamp, which happens when the grid is smaller
                // than the viewer.
                if (MinLeft > MaxLeft)
                {
                    throw new InvalidOperationException("类设置异常，MinLeft 不能大于 MaxLeft");
                }

                if (MinTop > MaxTop)
                {
                    throw new InvalidOperationException("类设置异常，MinTop 不能大于 MaxTop");
                }

                var left = EnsureWithin(desiredLeft, MinLeft, MaxLeft);
                var top = EnsureWithin(desiredTop, MinTop, MaxTop);
                return new Point(left, top);
            }
        }

        #region 快捷方法

        /// <summary>
        /// 重置可视域，方法会判定当前可视域是否为最佳可视域，如果不是，进行动画修改
        /// </summary>
        public void ResetVisualBounds()
        {
            var center = Geometry2D.Center(FuncMesh.VisualBounds);
            if (Math.Abs(center.X - FuncMesh.BoardSize.Width / 2) > FuncContext.Epsilon ||
                Math.Abs(center.Y - FuncMesh.BoardSize.Height / 2) > FuncContext.Epsilon)
            {
                TranslateView(new Vector(center.X - FuncMesh.BoardSize.Width / 2,
                    center.Y - FuncMesh.BoardSize.Height / 2));
            }
            else
            {
                ResetMesh();
            }
        }

        /// <summary>
        /// 重置刻度线状态，该方式不考虑可视域，因此会导致函数闪烁。
        /// </summary>
        public void ResetMesh()
        {
            // Restores the base zoom: tick step 5, BasicSize 20, at the bottom of the step range.
            _funcViewerScaleCount = 0;
            FuncMesh.GraduationTagValueStep = new Size(5, 5);
            FuncMesh.BasicSize = new Size(20, 20);
        }

        /// <summary>
        /// 清除所有函数
        /// </summary>
        public void Clear()
        {
            // Functions are detached before the container is cleared, and all cross markers are
            // then dropped from the attach layer.
            FuncContainer.Children.OfType<NormalFunc>()
                .ForEach(x => x.Detach());
            FuncContainer.Children.Clear();
            AttachContainer.RemoveAllCrossCakes();
        }

        /// <summary>
        /// 从函数视窗移除函数
        /// </summary>
        /// <param name="func"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        public void RemoveFunc(NormalFunc func)
        {
            // Throws for null or for a function that is not in the container.
            if (func == null)
            {
                throw new ArgumentNullException("function can not be null");
            }

            if (!FuncContainer.Children.Contains(func))
            {
                throw new ArgumentOutOfRangeException("can not find function");
            }

            FuncContainer.Children.Remove(func);
            if (func is RichFunc richFunc)
            {
                // Removes the markers that belong to this function, then removes its intersection
                // points from every remaining rich function as well.
                AttachContainer.RemoveCrossCakes(new List<RichFunc>() { richFunc });
                foreach (var existRichFunc in FuncContainer.Children.OfType<RichFunc>())
                {
                    richFunc.CrossPoints.ForEach(x =>
                    {
                        existRichFunc.RemoveCrossCakeFromPoint(x);
                    });
                }
            }
        }

        /// <summary>
        /// 已显示在函数视窗中的函数集合
        /// </summary>
        public IReadOnlyList<NormalFunc> Funcs => FuncContainer.Children.OfType<NormalFunc>().ToList();

        /// <summary>
        /// 添加函数
        /// </summary>
        /// <param name="func"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public void AddFunc(NormalFunc func)
        {
            if (func == null)
            {
                throw new ArgumentNullException("function can not be null");
            }

            // Plain functions are appended without any cross-point calculation.
            if (!InsertFuncAtWithGraduationTagScale(FuncContainer.Children.Count, func))
            {
                throw new InvalidOperationException("can not insert function");
            }
        }

        /// <summary>
        /// 添加函数（不支持 SanJiao 类型）
        /// </summary>
        /// <param name="func"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public void AddRichFunc(RichFunc func)
        {
            if (func == null)
            {
                throw new ArgumentNullException("function can not be null");
            }

            // Appending through InsertFuncAt computes cross points with the existing rich
            // functions.
            if (!InsertFuncAt(FuncContainer.Children.Count, func))
            {
                throw new InvalidOperationException("can not insert function");
            }
        }

        /// <summary>
        /// 添加函数（不支持 SanJiao 类型）
        /// </summary>
        /// <param name="index"></param>
        /// <param name="richFunc"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public void AddRichFuncAt(int index, RichFunc richFunc)
        {
            if (richFunc == null)
            {
                throw new ArgumentNullException("function can not be null");
            }

            // An index equal to the count appends; only larger values are rejected here.
            if (Funcs.Count < index)
            {
                throw new ArgumentOutOfRangeException("index out of range");
            }

            if (!InsertFuncAt(index, richFunc))
            {
                throw new InvalidOperationException("can not insert function");
            }
        }

        /// <summary>
        /// 添加函数
        /// </summary>
        /// <param name="index"></param>
        /// <param name="func"></param>
        /// <exception cref="ArgumentNullException"></exception>
        /// <exception cref="ArgumentOutOfRangeException"></exception>
        /// <exception cref="InvalidOperationException"></exception>
        public void AddFuncAt(int index, NormalFunc func)
        {
            if (func == null)
            {
                throw new ArgumentNullException("function can not be null");
            }

            if (Funcs.Count < index)
            {
                throw new ArgumentOutOfRangeException("index out of range");
            }

            if (!InsertFuncAtWithGraduationTagScale(index, func))
            {
                throw new InvalidOperationException("can not insert function");
            }
        }

        /// <summary>
        /// 带动画添加函数
        /// </summary>
        /// <param name="func"></param>
        public void AddFuncWithAnimation(NormalFunc func)
        {
            if (func == null)
            {
                throw new ArgumentNullException("function can not be null");
            }

            // Added without cross-point calculation, and shown with animation instead of Show.
            // While its animation runs, dragging is blocked.
            FuncContainer.Children.Add(func);
            func.ShowWithAnimation();
        }

        /// <summary>
        /// 通过 id 寻找函数
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public NormalFunc GetFuncFromId(string id)
        {
            // Returns the first function whose ID equals the given one, or null if none does.
            if (Funcs.Any(x => x.ID.Equals(id)))
            {
                return Funcs.First(x => x.ID.Equals(id));
            }

            return null;
        }

        /// <summary>
        /// 缩放函数视窗
        /// </summary>
        /// <param name="scale">
        /// true：放大
        /// false：缩小
        /// </param>
        public void ScaleViewer(bool scale)
        {
            // Uses step 2, the same path as the wheel, and always reports the scale event.
            ScaleFuncViewer(scale, 2, true);
        }
        #endregion

        /// <summary>
        /// 获取函数视窗导出信息
        /// </summary>
        /// <returns></returns>
        public FuncViewerSaveInfo GetSaveInfo()
        {
            // Finishes any pending translation first so the saved VisualBounds are the final ones.
            VerifySaveInfoWhenAnimation();
            var saveInfo = new FuncViewerSaveInfo
            {
                FuncMeshSaveInfo = FuncMesh.GetSaveInfo(),
                VisualBounds = (Sytazo.Storage.Standard.Rect)FuncMesh.VisualBounds,
                FunctionCollection = Funcs.Select(x => x.GetSaveInfo()).ToList()
            };
            return saveInfo;
        }

        /// <summary>
        /// 应用存储数据
        /// </summary>
        /// <param name="saveInfo"></param>
        public void SetSaveInfo(FuncViewerSaveInfo saveInfo)
        {
            // Order matters: functions are cleared first, the mesh is restored before the bounds
            // and functions, and cross-point ranges for the restored functions read the mesh's
            // board size and scale.
            Clear();
            FuncMesh.SetSaveInfo(saveInfo.FuncMeshSaveInfo);
            SetVisualBoundsInner((Rect)saveInfo.VisualBounds);
            AddFuncInternal(saveInfo);
        }
    }
}
