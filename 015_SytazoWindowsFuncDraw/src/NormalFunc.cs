/*
 * Plots one parsed formula as a WPF curve on an InkPresenter tied to a FuncMesh coordinate system.
 * The constructor parses the formula twice: once into a delegate used to sample y values, and once
 * into an expression used to find asymptotes. InitPoints runs CalcPoints, which samples the
 * function adaptively in pixel space into AllPoints, and then GenerateGeometry, which splits those
 * points into path figures at gaps and infinities. OnRender draws the frozen geometry once
 * NeedShow is set, while ShowWithAnimation first traces the points as ink strokes on a timer. Mesh
 * scale changes trigger Redraw until Detach unsubscribes, and GetSaveInfo and SetSaveInfo
 * round-trip the formula, ID, type and normal brush.
 */
using Sytazo.Storage;
using Sytazo.Storage.Standard;
using Sytazo.Windows.FuncDraw.MathFuncParser.MathematicalExpression;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Brush = System.Windows.Media.Brush;
using Rect = System.Windows.Rect;
using Size = System.Windows.Size;
using Point = System.Windows.Point;

namespace Sytazo.Windows.FuncDraw
{
    /// <summary>
    /// 函数图形类
    /// </summary>
    public class NormalFunc : InkPresenter, ISavable<FuncSaveInfo>
    {
        /// <summary>
        /// 函数中关联的坐标系统
        /// </summary>
        public FuncMesh Mesh;

        /// <summary>
        /// True from the start of ShowWithAnimation until its timer has consumed every point and
        /// stopped.
        /// </summary>
        public bool InAnimation = false;

        /// <summary>
        /// Pixel rectangle that starts as a 1×1 box at the board centre and is grown by
        /// GenerateBounds to cover every kept sample lying inside the board.
        /// </summary>
        public Rect Bounds;
        /// <summary>
        /// 投影窗口的大小
        /// </summary>
        protected Size BoardSize;

        /// <summary>
        /// 函数获取方法
        /// </summary>
        public Func<double, double> Func;

        /// <summary>
        /// Sampled curve points in board pixel coordinates, ordered by x. GenerateGeometry also
        /// writes clamped Y values back into this list.
        /// </summary>
        internal readonly List<Point> AllPoints = new List<Point>();

        /// <summary>
        /// 是否为选中状态
        /// </summary>
        public bool IsActived
        {
            get => (bool)GetValue(IsActivedProperty);
            set
            {
                // Skipping equal values keeps the change callback, and with it the redraw and the
                // ActiveChanged event, from firing on repeated sets.
                if (Equals(value, IsActived))
                {
                    return;
                }
                SetValue(IsActivedProperty, value);
            }
        }

        public static readonly RoutedEvent ActiveChangedEvent = EventManager.RegisterRoutedEvent("ActiveChangedEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(NormalFunc));

        /// <summary>
        /// 响应选中状态变化事件
        /// </summary>
        public event RoutedEventHandler ActiveChanged
        {
            add { AddHandler(ActiveChangedEvent, value); }
            remove { RemoveHandler(ActiveChangedEvent, value); }
        }

        public static readonly DependencyProperty IsActivedProperty = DependencyProperty.Register("IsActived", typeof(bool), typeof(NormalFunc), new PropertyMetadata(false, PropertyChangedCallback));

        /// <summary>
        /// Runs on every real change of IsActived: it widens the pen to 6 when active and returns
        /// it to 4 otherwise, invalidates so OnRender uses the new width, and then raises the
        /// bubbling ActiveChanged event.
        /// </summary>
        private static void PropertyChangedCallback(DependencyObject dependencyObject, DependencyPropertyChangedEventArgs e)
        {
            if (dependencyObject is NormalFunc normalFunc)
            {
                if ((bool)e.NewValue)
                {
                    normalFunc.penStrokeThickness = 6;
                }
                else
                {
                    normalFunc.penStrokeThickness = 4;
                }
                normalFunc.InvalidateVisual();
                normalFunc.RaiseEvent(new RoutedEventArgs(ActiveChangedEvent));
            }
        }

        #region field

        double penStrokeThickness = 4;
        Brush drawingBrush;
        Brush hotBrush = FuncContext.FuncHotBrush;
        Brush normalBrush = FuncContext.FuncNormalBrush;
        /// <summary>
        /// Changing the normal brush repaints right away only while the curve is inactive. When it
        /// is active, the new brush is just stored.
        /// </summary>
        public Brush NormalBrush
        {
            get => normalBrush;
            set
            {
                normalBrush = value;
                if (!IsActived)
                {
                    drawingBrush = normalBrush;
                    InvalidateVisual();
                }
            }
        }

        /// <summary>
        /// The hot brush is applied immediately only while the curve is active. Otherwise it is
        /// just stored.
        /// </summary>
        public Brush HotBrush
        {
            get => hotBrush;
            set
            {
                hotBrush = value;
                if (IsActived)
                {
                    drawingBrush = hotBrush;
                    InvalidateVisual();
                }
            }
        }

        private ExpressionCreator expression;
        public ExpressionCreator Expression => expression;

        /// <summary>
        /// Path built from AllPoints in InitPoints. It is frozen there when possible, so OnRender
        /// can reuse it without change tracking.
        /// </summary>
        protected Geometry FuncPathGeometry;

        private string funcString;

        public string FuncString {
            get => funcString;
            set => funcString = value;
        }

        FunctionType functionType = FunctionType.Normal;
        public FunctionType FunctionType {
            get => functionType;
            set => functionType = value;
        }

        private string id;
        public string ID
        {
            get => id;
            set => id = value;
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        protected bool NeedShow;

        #endregion

        
        /// <summary>
        /// Marked as an error-level Obsolete, so any call to this overload fails to compile.
        /// </summary>
        [Obsolete("请使用NormalFunc(string funcString, FuncMesh mesh)重载", true)]
        public NormalFunc(Func<double, double> func, FuncMesh mesh)
        {
            InitFunc(func, mesh);
        }

        /// <summary>
        /// 通过带入X的函数内容生成函数
        /// </summary>
        /// <param name="funcString">函数内容</param>
        public NormalFunc(string funcString, FuncMesh mesh)
        {
            //fit func
            var func = FuncCreator.CreateFunction(funcString);
            // The sampling delegate and the expression come from separate parses. Either one
            // failing rejects the string with an ArgumentException before any state is set.
            if (func == null)
            {
                throw new ArgumentException("can not resolve funcstring");
            }
            expression = FuncCreator.CreateExpression(funcString) ?? throw new ArgumentException("传入的公式字符串不合法：" + funcString);
            FuncString = funcString;

            InitFunc(func, mesh);
        }

        /// <summary>
        /// Shared setup: it copies the board size from the mesh, samples the curve, subscribes to
        /// scale changes and wires hover to IsActived. Because of the subscription, the mesh holds
        /// this instance until Detach is called.
        /// </summary>
        private void InitFunc(Func<double, double> func, FuncMesh mesh)
        {
            SnapsToDevicePixels = true;
            //帮助类方法
            Mesh = mesh;
            BoardSize = mesh.BoardSize;
            //初始化函数图像外界矩形
            Bounds = new Rect(new Point(BoardSize.Width / 2, BoardSize.Height / 2), new Size(1, 1));
            //函数方法
            Func = func;
            //初始化面积集
            InitPoints();

            mesh.OnGraduationTagScaleChanged += OnGraduationTagScaleChanged;

            drawingBrush = NormalBrush;
            // Freeze acts on the brush object itself, so the instance held in NormalBrush becomes
            // read-only from here on.
            if (drawingBrush.CanFreeze)
            {
                drawingBrush.Freeze();
            }
            // Hovering selects the curve and leaving deselects it. HitTestCore blocks both while
            // the control is disabled.
            MouseEnter += (sender, args) => IsActived = true;
            MouseLeave += (sender, args) => IsActived = false;
            Cursor = Cursors.Hand;
        }

        /// <summary>
        /// 强制图像重绘
        /// </summary>
        public virtual void Redraw()
        {
            // Resamples the points and rebuilds the geometry for the current mesh scale before
            // showing it.
            InitPoints();
            NeedShow = true;
            InvalidateVisual();
        }

        /// <summary>
        /// 进入可见位置
        /// </summary>
        internal void Show()
        {
            NeedShow = true;
            InvalidateVisual();
        }

        /// <summary>
        /// 进入可见位置（动画展示）
        /// </summary>
        internal void ShowWithAnimation()
        {
            // Only points inside the horizontal visible span are animated, so the trace starts at
            // the left edge of the view.
            List<Point> animationPoints = GenerateVisualPoints();
            Strokes.Clear();
            var timer = new DispatcherTimer
            {
                Interval = TimeSpan.FromMilliseconds(1),
            };
            int index = 0;
            timer.Tick += (sender, args) =>
            {
                StylusPointCollection sp = new StylusPointCollection();
                // Each tick appends up to 40 points as a new stroke. For example, with 1000
                // points, ticks starting at 0 through 960 add strokes, and the tick starting at
                // 1000 finds index 1000 past the last index 999 and ends the animation.
                for (int i = index; i < index + 40; i++)//每次渲染40个点
                {
                    // On reaching the end, any batch gathered so far in this tick is dropped. The
                    // strokes are cleared and Show draws the full geometry instead.
                    if (i > animationPoints.Count - 1)
                    {
                        InAnimation = false;
                        timer.Stop();
                        Strokes.Clear();
                        Show();
                        return;
                    }
                    // Points more than 50 pixels above or below the visible bounds are left out of
                    // the animated stroke.
                    if (animationPoints[i].Y > Mesh.VisualBounds.Top - 50)
                    {
                        if (animationPoints[i].Y < Mesh.VisualBounds.Bottom + 50)
                        {
                            sp.Add(new StylusPoint(animationPoints[i].X, animationPoints[i].Y));
                        }
                    }
                }
                if (sp.Any())
                {
                    Strokes.Add(new Stroke(sp, new DrawingAttributes { Width = 4, Height = 4, Color = FuncContext.AnimationColor, FitToCurve = true }));
                }
                index += 40;
            };
            timer.Start();
            // Setting this after Start is safe because the first Tick runs later on the
            // dispatcher.
            InAnimation = true;
        }

        /// <summary>
        /// 判断是否超出视野
        /// </summary>
        /// <returns></returns>
        internal virtual bool IsOutofView()
        {
            // Treats the curve as out of view when fewer than 30 sampled points fall inside the
            // mesh's visible bounds.
            return AllPoints.Where(x => Mesh.VisualBounds.Contains(x)).Count() < 30;
        }

        private List<Point> GenerateVisualPoints()
        {
            // Keeps points strictly inside the visible x span, with a 400-pixel vertical margin so
            // that steep segments leaving the view are kept.
            return AllPoints.Where(x =>
                 x.X > Mesh.VisualBounds.X
                && x.X < Mesh.VisualBounds.Right
                && x.Y > Mesh.VisualBounds.Y - 400
                && x.Y < Mesh.VisualBounds.Bottom + 400).ToList();
        }

        private void OnGraduationTagScaleChanged(object sender, ValueChangeEventArgs<double> e)
        {
            Redraw();
        }

        /// <summary>
        /// 移动时的重绘方式，优化性能
        /// </summary>
        protected virtual void RenderInAnimation()
        {
            // Replaces the geometry with one black ink stroke made only of consecutive point pairs
            // that both lie between the board's top and bottom edges. Each such pair adds both of
            // its points.
            Strokes.Clear();
            var visualpoints = GenerateVisualPoints();
            var stylusPointCollection = new StylusPointCollection();
            for (int i = 0; i < visualpoints.Count - 2; i++)
            {
                if (visualpoints[i].Y > 0 && visualpoints[i].Y < BoardSize.Height)
                {
                    if (visualpoints[i + 1].Y > 0 && visualpoints[i + 1].Y < BoardSize.Height)
                    {
                        stylusPointCollection.Add(new StylusPoint(visualpoints[i].X, visualpoints[i].Y));
                        stylusPointCollection.Add(new StylusPoint(visualpoints[i + 1].X, visualpoints[i + 1].Y));
                    }
                }
            }
            Strokes.Add(new Stroke(stylusPointCollection, new DrawingAttributes { Width = 4, Height = 4, Color = Colors.Black, FitToCurve = true }));
        }

        /// <summary>
        /// 函数图形初始化
        /// </summary>
        protected virtual void InitPoints()
        {
            // Clearing first matters: CalcPoints appends to AllPoints, and its thinning step reads
            // AllPoints.Count.
            AllPoints.Clear();
            //计算图像包含的坐标点
            CalcPoints();
            //将坐标点生成 Geometry
            FuncPathGeometry = GenerateGeometry(AllPoints);
            if (FuncPathGeometry.CanFreeze)
            {
                FuncPathGeometry.Freeze();
            }
        }



        /// <summary>
        /// 验证当前点可用性
        /// </summary>
        /// <param name="point"></param>
        /// <returns></returns>
        protected Point VerificationPoint(Point point)
        {
            // Positive infinity and NaN are moved a fixed distance below the board and negative
            // infinity a fixed distance above it, so that later comparisons and geometry get
            // finite values.
            if (double.IsPositiveInfinity(point.Y))
            {
                return new Point(point.X, BoardSize.Height + 1500);
            }
            else if (double.IsNegativeInfinity(point.Y))
            {
                return new Point(point.X, -1500);
            }
            else if (double.IsNaN(point.Y))
            {
                return new Point(point.X, BoardSize.Height + 1500);
            }
            else
            {
                return point;
            }
        }

        /// <summary>
        /// 计算函数图像包含的坐标点
        /// </summary>
        protected virtual void CalcPoints()
        {
            //左端点x
            double x1 = 0.005;
            //半个屏幕像素点数
            double halfWindowLength = BoardSize.Width / 2;
            //最小允许间隔长度
            double mininterval = 0.01;
            //最大允许间隔长度
            double maxinterval = 1;
            //y允许误差 
            double ytol = 0.05;
            // Pixel x maps to math x as (px − Width/2)·pixvalue, and pixel y is Height/2 −
            // f(x)/pixvalue. For example, with Width 800, Height 600, pixvalue 0.01 and f(x)=x²,
            // pixel x 500 gives x=3, f=9, and pixel y 300−900 = −600.
            double pixvalue = FuncHelper.GetPixValue(Mesh);

            LinkedList<Point> pointlist = new LinkedList<Point>();
            Point leftPoint = new Point(x1, BoardSize.Height / 2 - Func.Invoke((x1 - halfWindowLength) * pixvalue) / pixvalue);
            Point rightPoint = new Point(x1 + BoardSize.Width, BoardSize.Height / 2 - Func.Invoke((x1 + BoardSize.Width - halfWindowLength) * pixvalue) / pixvalue);

            leftPoint = VerificationPoint(leftPoint);
            rightPoint = VerificationPoint(rightPoint);
            pointlist.AddLast(leftPoint);
            pointlist.AddLast(rightPoint);

            // The tolerances are compared with pixel-space spans and y values. Starting from an
            // 800-pixel board, spans go from 80 to 8, then to 1.6, and the 0.8-pixel subdivision
            // stops unless a midpoint strays more than 0.05 pixel.
            CalcPointsbyGeyuan(pointlist.First, pointlist.Last, 10, mininterval, maxinterval, ytol);


            // Removes a point only when it and both of its neighbours lie above or below the
            // board. Boundary points next to visible ones stay, so segments still reach the edge.
            // Each kept point grows Bounds.
            LinkedListNode<Point> flag = pointlist.First;
            while (flag.Next != null)//去掉不在窗口的点
            {
                var a = flag.Value;
                if (a.Y > BoardSize.Height || a.Y < 0)
                {
                    if (flag.Previous != null)
                    {
                        if (flag.Previous.Value.Y > BoardSize.Height || flag.Previous.Value.Y < 0)
                        {
                            if (flag.Next != null)
                            {
                                if (flag.Next.Value.Y > BoardSize.Height || flag.Next.Value.Y < 0)
                                {
                                    // Moves past the node before removing it, so the walk keeps a
                                    // valid position.
                                    flag = flag.Next;
                                    if (flag.Previous != null)
                                    {
                                        pointlist.Remove(flag.Previous);
                                    }
                                    continue;
                                }
                            }
                        }
                    }
                }

                flag = flag.Next;
                GenerateBounds(a);
            }
            // The loop stops before the last node, so that node's bounds are added here.
            GenerateBounds(flag.Value);



            // Thinning: the filter runs as AddRange appends, so AllPoints.Count grows as points
            // are kept. With rate 3, it keeps indices 1, 4, 7, 10 and so on, about one point in
            // three.
            if (pointlist.Count > FuncContext.MaxFuncPointNum) //储存点数量线性压缩
            {
                var rate = pointlist.Count * 1.0 / FuncContext.MaxFuncPointNum;
                AllPoints.AddRange(pointlist.Where((point, i) => i > AllPoints.Count * rate));//抽稀
            }
            else
            {
                AllPoints.AddRange(pointlist);
            }
            // The two initial endpoints only seed the subdivision and are removed by value from
            // the stored points.
            AllPoints.Remove(leftPoint);
            AllPoints.Remove(rightPoint);
            pointlist.Clear();
        }

        /// <summary>
        /// 分割法取一定点数量（递归调用）
        /// </summary>
        /// <param name="leftpoint">最左端的点</param>
        /// <param name="rightpoint">最右端的点</param>
        /// <param name="segmentnum">要划分的份数</param>
        /// <param name="mininterval">区间满足插值所允许的最小x间隔,单位：值即坐标系中的值</param>
        /// <param name="maxinterval">区间满足插值所允许的最大x间隔,单位：值即坐标系中的值</param>
        /// <param name="ytol">允许的y与拟合直线的垂直距离,单位：值即坐标系中的值</param>
        protected void CalcPointsbyGeyuan(LinkedListNode<Point> leftpoint, LinkedListNode<Point> rightpoint, int segmentnum, double mininterval, double maxinterval, double ytol)
        {

            // Samples segmentnum−1 interior points between two list nodes and compares them with
            // the straight line joining the nodes. The interior points are inserted into the
            // linked list, with recursion on each piece, only when the span still exceeds
            // mininterval and either a point deviates by more than ytol or the span exceeds
            // maxinterval.
            double halfWindowLength = BoardSize.Width / 2;//半屏幕像素点数
            double pixvalue = FuncHelper.GetPixValue(Mesh);//每像素对应的值
            Point le = leftpoint.Value;
            Point re = rightpoint.Value;

            List<Point> pointlist = new List<Point>();//存储当前区间注入的点

            var xinterval = (re.X - le.X) / segmentnum;//单个区间长度
            // Change in y per sub-span along the chord, so adding it step by step gives the
            // chord's y at each interior x.
            var rate = (re.Y - le.Y) / (re.X - le.X) * xinterval;//单个区间纵坐标的值变化量
            for (int i = 1; i < segmentnum; i++)
            {
                var x = le.X + i * xinterval;//x的值
                Point p = new Point(x, BoardSize.Height / 2 - Func.Invoke((x - halfWindowLength) * pixvalue) / pixvalue);//y的值
                p = VerificationPoint(p);
                pointlist.Add(p);//添加点
            }

            //是否满足y允许误差
            bool inytol = true;
            double ypoint = le.Y;//拟合直线上的y点
            foreach (Point point in pointlist)
            {
                ypoint += rate;
                if (Math.Abs(point.Y - ypoint) > ytol)
                {
                    inytol = false;
                    break;
                }
            }

            // Spans at or below mininterval never subdivide, which bounds the recursion however
            // the function behaves.
            if (xinterval > mininterval)//是否满足最小区间
            {
                if (!inytol || xinterval > maxinterval)//是否满足插值条件
                {
                    int nextsegmentnum;
                    // The next split count falls as spans shrink: above 20 pixels → 10 parts,
                    // above 4 → 5, otherwise 2. For example, an 8-pixel sub-span gets 5 parts of
                    // 1.6 pixels.
                    if (xinterval > 20)
                    {
                        nextsegmentnum = 10;
                    }
                    else if (xinterval > 4)
                    {
                        nextsegmentnum = 5;
                    }
                    else
                    {
                        nextsegmentnum = 2;
                    }
                    foreach (Point point in pointlist)
                    {
                        LinkedListNode<Point> lln = new LinkedListNode<Point>(point);
                        // Each node is inserted before recursing, so the recursion fills in
                        // between leftpoint and the new node, and the list stays sorted by x.
                        leftpoint.List.AddAfter(leftpoint, lln);
                        CalcPointsbyGeyuan(leftpoint, lln, nextsegmentnum, mininterval, maxinterval, ytol);
                        leftpoint = lln;
                    }
                    CalcPointsbyGeyuan(leftpoint, rightpoint, nextsegmentnum, mininterval, maxinterval, ytol);
                }
            }
        }


        /// <summary>
        /// Only points strictly inside the board can widen Bounds, so off-screen samples never
        /// stretch it. For example, a Bounds at (400,300,1,1) and a point (350,200) give
        /// (350,200,51,101).
        /// </summary>
        protected void GenerateBounds(Point point)
        {
            if (point.X < Bounds.X && point.X > 0)
            {
                Bounds.Width += Math.Abs(Bounds.X - point.X);
                Bounds.X = point.X;
            }
            if (point.X > Bounds.Right && point.X < BoardSize.Width)
            {
                Bounds = new Rect(Bounds.Location, new Point(point.X, Bounds.Bottom));
            }
            if (point.Y < Bounds.Y && point.Y > 0)
            {
                Bounds.Height += Math.Abs(Bounds.Y - point.Y);
                Bounds.Y = point.Y;
            }
            if (point.Y > Bounds.Bottom && point.Y < BoardSize.Height)
            {
                Bounds = new Rect(Bounds.Location, new Point(Bounds.Right, point.Y));
            }
        }

        /// <summary>
        /// 根据坐标点生成图形
        /// </summary>
        /// <param name="points"></param>
        protected Geometry GenerateGeometry(List<Point> points)
        {
            var pathGeometry = new PathGeometry();
            var polyLineSegment = new PolyLineSegment();
            // The loop stops one short of the end because each step also converts the next point
            // to find an asymptote between the two.
            for (int i = 0; i < points.Count - 1; i++)
            {
                var nextLocation = PixelToCoordinateConverter.ConverPoint(points[i + 1], Mesh);
                // Clamps y into the valid range and writes it back into the list, so AllPoints
                // keeps the clamped values.
                if (points[i].Y < FuncContext.MinValidY)
                {
                    points[i] = new Point(points[i].X, FuncContext.MinValidY);
                }

                if (points[i].Y > FuncContext.MaxValidY)
                {
                    points[i] = new Point(points[i].X, FuncContext.MaxValidY);
                }
                Point location = PixelToCoordinateConverter.ConverPoint(points[i], Mesh);
                // Where the function is undefined, the open figure is closed and the point is
                // skipped, which leaves a gap in the curve.
                if (double.IsNaN(Func(location.X)))
                {
                    if (polyLineSegment.Points.Count > 0)
                    {
                        pathGeometry.Figures.Add(new PathFigure(polyLineSegment.Points.First(), new[] { polyLineSegment }, false));
                        polyLineSegment = new PolyLineSegment();
                    }
                    continue;
                }

                //当前点在窗口外且下一点在窗口内时，另起一段
                if ((points[i].Y <= 0 || points[i].Y >= BoardSize.Height) && i > 0 && points[i + 1].Y > 0 && points[i + 1].Y < BoardSize.Height)
                {
                    if (polyLineSegment.Points.Count > 0)
                    {
                        pathGeometry.Figures.Add(new PathFigure(polyLineSegment.Points.First(), new[] { polyLineSegment }, false));
                        polyLineSegment = new PolyLineSegment();
                    }
                    polyLineSegment.Points.Add(points[i]);
                    continue;
                }

                // At a detected discontinuity, the current figure ends at a helper point on the
                // asymptote's x, and the next figure starts from one. Positive infinity maps to
                // MinValidY because pixel y grows downward.
                if (FuncHelper.HasInfinitePoint(Expression.Func, Expression.DerivativeFunc, location, nextLocation, Mesh, out var inifinityPoint))
                {
                    polyLineSegment.Points.Add(points[i]);
                    //增加辅助点
                    if (double.IsInfinity(inifinityPoint.Item2))
                    {
                        polyLineSegment.Points.Add(new Point(CoordinateToPixelConverter.ConvertX(inifinityPoint.Item1, Mesh), double.IsPositiveInfinity(inifinityPoint.Item2) ? FuncContext.MinValidY : FuncContext.MaxValidY));
                    }
                    pathGeometry.Figures.Add(new PathFigure(polyLineSegment.Points.First(), new[] { polyLineSegment }, false));
                    polyLineSegment = new PolyLineSegment();
                    if (double.IsInfinity(inifinityPoint.Item3))
                    {
                        polyLineSegment.Points.Add(new Point(CoordinateToPixelConverter.ConvertX(inifinityPoint.Item1, Mesh), double.IsPositiveInfinity(inifinityPoint.Item3) ? FuncContext.MinValidY : FuncContext.MaxValidY));
                    }
                }
                else
                {
                    polyLineSegment.Points.Add(points[i]);
                }
            }

            if (polyLineSegment.Points.Any())
            {
                pathGeometry.Figures.Add(new PathFigure(polyLineSegment.Points.First(), new[] { polyLineSegment }, false));
            }

            return pathGeometry;
        }

        /// <summary>
        /// 设定函数图形的渲染方式
        /// </summary>
        /// <param name="drawingContext"></param>
        protected override void OnRender(DrawingContext drawingContext)
        {
            base.OnRender(drawingContext);
            if (!NeedShow) { return; }
            // The transparent 10-pixel pen draws nothing visible but enlarges the area that WPF
            // hit-tests, so hover is easier to trigger than the visible line alone allows.
            drawingContext.DrawGeometry(null, new Pen(Brushes.Transparent, 10) { LineJoin = PenLineJoin.Round }, FuncPathGeometry);
            drawingContext.DrawGeometry(null, new Pen(drawingBrush, penStrokeThickness) { LineJoin = PenLineJoin.Round }, FuncPathGeometry);
        }

        /// <summary>
        /// Stores only the normal brush. The hot brush and the active state are not saved.
        /// </summary>
        public virtual FuncSaveInfo GetSaveInfo()
        {
            return new NormalFuncSaveInfo()
            {
                ID = ID,
                FunctionType = FunctionType,
                FunctionString = FuncString,
                FuncBrush = (Sytazo.Storage.Standard.Brush)NormalBrush,
            };
        }

        public void SetSaveInfo(FuncSaveInfo saveInfo)
        {
            // Every non-null FuncSaveInfo matches this pattern, so in practice it only rejects
            // null.
            if(saveInfo is not FuncSaveInfo normalFuncSaveInfo)
            {
                throw new ArgumentException("saveinfo type match error");
            }
            if (string.IsNullOrEmpty(normalFuncSaveInfo.FunctionString))
            {
                throw new ArgumentException("FunctionString can not be null");
            }
            // A missing ID is replaced with a newly generated one. The formula and the function are
            // replaced before the subclass fields are applied, and Redraw rebuilds the points from
            // the new function.
            expression = FuncCreator.CreateExpression(normalFuncSaveInfo.FunctionString) ?? throw new ArgumentException("FunctionString can not be resolved");
            FuncString = normalFuncSaveInfo.FunctionString;
            ID = string.IsNullOrEmpty(saveInfo.ID) ? GenerateId.Generate() : normalFuncSaveInfo.ID;
            FunctionType = normalFuncSaveInfo.FunctionType;
            // If the function cannot be resolved here, the expression, FuncString, ID and
            // FunctionType have already been replaced.
            SetCreateFunctionSaveInfo(saveInfo);
            SetFuncSaveInfo(saveInfo);
            Redraw();
        }

        /// <summary>
        /// Empty hook for subclasses to read their own saved fields. It runs after the function is
        /// replaced and before Redraw.
        /// </summary>
        protected virtual void SetFuncSaveInfo(FuncSaveInfo saveInfo)
        {

        }

        protected virtual void SetCreateFunctionSaveInfo(FuncSaveInfo saveInfo)
        {
            //fit func
            var func = FuncCreator.CreateFunction(saveInfo.FunctionString);
            Func = func ?? throw new ArgumentException("FunctionString can not be resolved");
        }

        /// <summary>
        /// 没有分割点的命中实现
        /// </summary>
        /// <param name="hitTestParameters"></param>
        /// <returns></returns>
        protected override HitTestResult HitTestCore(PointHitTestParameters hitTestParameters)
        {
            // Returning null makes a disabled curve invisible to hit-testing, so it gets no mouse
            // enter or leave events.
            if (!IsEnabled) return null;
            return base.HitTestCore(hitTestParameters);
        }

        protected override GeometryHitTestResult HitTestCore(GeometryHitTestParameters hitTestParameters)
        {
            if (!IsEnabled) return null;
            return base.HitTestCore(hitTestParameters);
        }

        public override string ToString()
        {
            // Gives the runtime type name followed by the formula text, for example
            // "Sytazo.Windows.FuncDraw.NormalFunc  x^2".
            return GetType()?.ToString() + "  " + FuncString;
        }

        public virtual void Detach()
        {
            // Unsubscribes from the mesh so that scale changes stop redrawing this curve and the
            // mesh no longer holds it.
            Mesh.OnGraduationTagScaleChanged -= OnGraduationTagScaleChanged;
        }
    }
}
