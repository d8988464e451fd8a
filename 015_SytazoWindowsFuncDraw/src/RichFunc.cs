/*
 * Extends a plotted function with the points where its curve crosses the axes, shown as CrossCake
 * markers on a shared AttachCanvas. CalcPoints samples the curve into pixel points. Between
 * neighbouring samples it records pairs where FuncHelper reports a possible zero, and
 * GetCrossPointsOnAxisX later refines each pair with Newton-Raphson and adds the y-axis intercept.
 * The constructors store the canvas before InitFunc because both AddCrossPoint and the pointer
 * handler reach it. CrossPoints is the list that every add, remove and redraw path keeps in step
 * with the canvas markers. A pointer press toggles the markers and raises OnHit when turning them
 * on.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using Sytazo.Windows.Input;
using System.Windows.Media;
using Sytazo.Windows.FuncDraw.Properties;
using dotnetCampus.Telescope;
using Sytazo.Linq;
using System.Linq;

namespace Sytazo.Windows.FuncDraw
{
    public class RichFunc : NormalFunc
    {
        /// <summary>
        /// Canvas that owns this function's CrossCake markers; every marker add, remove, switch and
        /// clear goes through it, so it must be set before InitFunc runs.
        /// </summary>
        protected AttachCanvas AttachingContainer;
        /// <summary>
        /// Bracketing pairs of pixel points, two per entry, where a zero may lie; emptied at the
        /// start of each CalcPoints call and read by GetCrossPointsOnAxisX. C# runs its initializer
        /// before the base constructor, so the list exists even if CalcPoints is reached during
        /// base construction.
        /// </summary>
        private readonly List<PointCollection> _possibleZeroPointCollections = new List<PointCollection>();
        /// <summary>
        /// Pixel positions of the markers currently attached; FuncHelper.Contains is the duplicate
        /// check used before every insert.
        /// </summary>
        public List<Point> CrossPoints = new List<Point>();

        internal double LeftFoundRange { get; set; }

        internal double RightFoundRange { get; set; }

        [Obsolete("请使用RichFunc(string funcString, FuncMesh mesh, AttachCanvas attachCanvas)重载", true)]
        public RichFunc(Func<double, double> func, FuncMesh mesh, AttachCanvas attachCanvas)
            : base(func, mesh)
        {
            this.AttachingContainer = attachCanvas;
            InitFunc();
        }

        public RichFunc(String funcString, FuncMesh mesh, AttachCanvas attachCanvas)
            : base(funcString, mesh)
        {
            this.AttachingContainer = attachCanvas;
            InitFunc();
        }

        private void InitFunc()
        {
            // Markers are computed and attached once here; the pointer handler below only toggles
            // IsShowCrossPoint and asks the canvas to close or switch them.
            AddCrossPoint();
            void Action(DeviceEventArgs e)
            {
                // Second press: closes all markers and returns without raising OnHit, so the event
                // fires only on presses that turn markers on.
                if (IsShowCrossPoint)
                {
                    AttachingContainer.CloseAllCrossCake();
                    IsShowCrossPoint = false;
                    return;
                }

                this.RaiseEvent(new RoutedEventArgs(OnHitEvent));
                AttachingContainer.SwitchCorssCakeShow(this);
                IsShowCrossPoint = true;
            }

            PointerInput3<RichFunc> pointerInput3 = new PointerInput3<RichFunc>(this) {HandleOrignalArgs = true};
            pointerInput3.AddPointerDownHandler((sender, args) =>
            {
                Action(args);
            });
        }

        /// <summary>
        /// Bubbling strategy, so handlers on ancestor elements also receive a press on this
        /// function.
        /// </summary>
        public static readonly RoutedEvent OnHitEvent = EventManager.RegisterRoutedEvent(
    "OnHitEvent", RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RichFunc));

        /// <summary>
        /// 当鼠标操作函数时，触发函数的Event，从而响应。
        /// </summary>
        public event RoutedEventHandler OnHit
        {
            add { AddHandler(OnHitEvent, value); }
            remove { RemoveHandler(OnHitEvent, value); }
        }

        //是否显示交点
        public bool IsShowCrossPoint { get; set; } = false;

        /// <summary>
        /// Samples the curve across the board width, drops off-board runs, feeds every kept point
        /// to GenerateBounds and gathers possible-zero pairs before copying the result into
        /// AllPoints.
        /// </summary>
        protected override void CalcPoints()
        {
            _possibleZeroPointCollections.Clear();
            const double start = 0.001;
            double orginCoordinateX = BoardSize.Width / 2;
            const double maximumIntervalOfDesiredPerUnitX = 0.01;
            const double maximizingPointDeviation = 1;
            const double anotherParameter = 0.05;
            double unitPixValue = FuncHelper.GetPixValue(Mesh);
            // unitPixValue is coordinate units per pixel: pixel X becomes (px - width / 2) *
            // unitPixValue, and a value becomes pixels by dividing by it and subtracting from the
            // vertical centre, since pixel Y grows downward; e.g. width 800, unit 0.02 gives x of
            // about -8 at pixel 0.001.
            Point startPoint = new Point(start, BoardSize.Height / 2 - (Func((start - orginCoordinateX) * unitPixValue) / unitPixValue));
            Point endPoint = new Point(start + BoardSize.Width, BoardSize.Height / 2 - (Func((start + BoardSize.Width - orginCoordinateX) * unitPixValue) / unitPixValue));
            startPoint = VerificationPoint(startPoint);
            endPoint = VerificationPoint(endPoint);
            LinkedList<Point> linkedList = new LinkedList<Point>();
            linkedList.AddLast(startPoint);
            linkedList.AddLast(endPoint);
            CalcPointsbyGeyuan(linkedList.First, linkedList.Last, 10, maximumIntervalOfDesiredPerUnitX, maximizingPointDeviation, anotherParameter);
            var node = linkedList.First;
            // The last node is never current in this loop and the first has no previous node, so
            // neither end can be removed; the last one's bounds are added after the loop.
            while (node.Next != null)
            {
                var point = node.Value;
                bool removed = false;
                // A point is dropped only when it and both neighbours lie above or below the
                // board, so a visible stretch keeps its nearest off-board neighbours.
                if (point.Y > BoardSize.Height || point.Y < 0)
                {
                    if (node.Previous is { } && (node.Previous.Value.Y > BoardSize.Height || node.Previous.Value.Y < 0))
                    {
                        if (node.Next is { } && (node.Next.Value.Y > BoardSize.Height || node.Next.Value.Y < 0))
                        {
                            // Advance first, then remove the old node through node.Previous, so
                            // the walk continues from a node still in the list.
                            node = node.Next;
                            linkedList.Remove(node.Previous);
                            removed = true;
                        }
                    }
                }

                // Removed points never reach GenerateBounds.
                if (!removed)
                {
                    node = node.Next;
                    GenerateBounds(point);
                }
                // After a removal node.Previous is the last kept point, so the pair checked spans
                // the gap left by the removed one.
                if (node.Previous is { })
                {
                    var point1 = node.Previous.Value;
                    var point2 = node.Value;

                    if (FuncHelper.HasPossibleZeroPoint(Expression.Func, Expression.DerivativeFunc, PixelToCoordinateConverter.ConverPoint(point1, Mesh), PixelToCoordinateConverter.ConverPoint(point2, Mesh), Mesh))
                    {
                        // 只要是单调性改变，就有可能有零点出现。
                        _possibleZeroPointCollections.Add(new PointCollection() {point1, point2});
                    }
                }
            }
            GenerateBounds(node.Value);

            // Thinning uses rate = Count / FuncContext.MaxFuncPointNum, e.g. 3000 points against
            // 1000 gives 3.0, and the filter keeps an index only when it exceeds AllPoints.Count
            // times rate.
            if (linkedList.Count > FuncContext.MaxFuncPointNum)
            {
                double rate = linkedList.Count * 1.0 / FuncContext.MaxFuncPointNum;
                AllPoints.AddRange(linkedList.Where((point, i) => i > AllPoints.Count * rate));
            }
            else
            {
                AllPoints.AddRange(linkedList);
            }

            // The two sampling ends are taken out of AllPoints; List.Remove drops the first
            // value-equal Point, if there is one.
            AllPoints.Remove(startPoint);
            AllPoints.Remove(endPoint);

            linkedList.Clear();
        }


        /// <summary>
        /// 移除给定坐标的交点
        /// </summary>
        /// <param name="point"></param>
        public void RemoveCrossCakeFromPoint(Point point)
        {
            // Acts only on a registered point, removing it from CrossPoints and the canvas
            // together; an unknown point is ignored.
            if (FuncHelper.Contains(CrossPoints, point))
            {
                FuncHelper.Remove(CrossPoints, point);
                AttachingContainer.RemoveFuncCrossCakeFromPoint(this, point);
            }
        }

        // 在FuncCanvas之上拿到实际的CrossPoints
        internal List<Point> GetCrossPointsOnAxisX()
        {
            List<Point> crossPoints = new List<Point>();
            foreach (var possibleZeroPointCollection in _possibleZeroPointCollections)
            {
                double possiblePoint1 =
                    PixelToCoordinateConverter.ConvertX(possibleZeroPointCollection[0].X, Mesh);
                double possiblePoint2 =
                     PixelToCoordinateConverter.ConvertX(possibleZeroPointCollection[1].X, Mesh);
                // Each stored pair is converted to two x coordinates for Newton-Raphson; a NaN
                // result means no root was returned and the pair is skipped.
                double nCoordinate = FuncHelper.NewtonRaphsonMethod(Expression.Func, Expression.DerivativeFunc, possiblePoint1, possiblePoint2);

                if (double.IsNaN(nCoordinate) == false)
                {
                    // The root is mapped back to pixels together with its own function value, so
                    // the marker sits on the drawn curve.
                    double pixX = CoordinateToPixelConverter.ConvertX(nCoordinate, Mesh);
                    double pixY = CoordinateToPixelConverter.ConvertY(Func(nCoordinate), Mesh);
                    Point candidatePoint = new Point(pixX, pixY);
                    // Only points already in CrossPoints are skipped here; exact duplicates within
                    // this list are removed by Distinct in AddCrossPoint.
                    if (!FuncHelper.Contains(CrossPoints, candidatePoint))
                    {
                        crossPoints.Add(candidatePoint);
                    }
                }
            }
            // 获取图像与y轴的交点
            double pixCenterCrossY = BoardSize.Height / 2 - (Func(0) / FuncHelper.GetPixValue(Mesh));
            // The intercept uses the same scale as CalcPoints and is kept only strictly inside the
            // board; e.g. height 600, f(0) = 2, unit 0.02 gives 300 - 100 = 200.
            if (pixCenterCrossY > 0 && pixCenterCrossY < BoardSize.Height)
            {
                var pixCenterCrossPoint = new Point(BoardSize.Width / 2, pixCenterCrossY);
                if (!FuncHelper.Contains(CrossPoints, pixCenterCrossPoint)) crossPoints.Add(pixCenterCrossPoint);
            }

            // Same thinning rule as CalcPoints, against FuncContext.MaxCrossNum.
            if (crossPoints.Count > FuncContext.MaxCrossNum)
            {
                double rate = crossPoints.Count * 1.0 / FuncContext.MaxCrossNum;
                List<Point> tempPoints = new List<Point>();
                tempPoints.AddRange(crossPoints.Where((point, i) => i > tempPoints.Count * rate));
                crossPoints = tempPoints;
            }
            return crossPoints;
        }

        /// <summary>
        /// New points are merged into CrossPoints, then a marker is built for every entry,
        /// including ones already registered, and all are passed to the canvas in one call.
        /// </summary>
        private void AddCrossPoint()
        {
            GetCrossPointsOnAxisX().Distinct().ForEach(x =>
            {
                if (!FuncHelper.Contains(CrossPoints, x)) CrossPoints.Add(x);
            });

            var crossCakes = new List<CrossCake>();
            CrossPoints.ForEach(x =>
            {
                crossCakes.Add(new CrossCake()
                {
                    Position = x,
                });
            });
            AttachingContainer.AttachCrossCakes(this, crossCakes);
        }

        // 为Func附加交点
        internal void AttachCrossCake(Point point)
        {
            // A point that is already registered is ignored.
            if (!FuncHelper.Contains(CrossPoints, point))
            {
                CrossPoints.Add(point);
                AttachingContainer.AttachCrossCakes(this, new List<CrossCake>() {new CrossCake() {Position = point}});
            }
        }

        public override void Redraw()
        {
            // Markers and CrossPoints are cleared before the base redraw, so positions from the
            // old curve are not kept.
            AttachingContainer.ClearFuncCrossCakes(new List<RichFunc>() {this});
            CrossPoints.Clear();
            base.Redraw();
        }

        /// <summary>
        /// Redraws the curve but leaves CrossPoints and the canvas markers unchanged.
        /// </summary>
        public void RedrawWithAttachCanvas()
        {
            base.Redraw();
        }
    }
}
