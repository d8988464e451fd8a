/*
 * Draws a straight line y = FactorA * x + FactorB that the user moves by dragging an anchor.
 * During a drag, each anchor move keeps the slope and recomputes FactorB so the line passes
 * through the anchor. It then rebuilds Func and FuncString, refreshes the three points in
 * AllPoints and shows a live stroke preview. Meanwhile OnRender draws _drawingPoints, a snapshot
 * refreshed at drag start, at drag completion and after Redraw. Saved data carries both factors,
 * which SetCreateFunctionSaveInfo restores into Func.
 */
using System;
using System.Windows;
using Sytazo.Windows.FuncDraw.Properties;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Media;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Input;
using Sytazo.Windows.Mathematics;

namespace Sytazo.Windows.FuncDraw
{
    public class YiCiFunc : AnchorFunc
    {
        /// <summary>
        /// Slope and intercept in graph coordinates; dragging changes only FactorB.
        /// </summary>
        public double FactorA;
        public double FactorB;

        /// <summary>
        /// Snapshot copy of AllPoints made with GetRange; OnRender uses only its first and last
        /// entries.
        /// </summary>
        private List<Point> _drawingPoints;

        [Obsolete("请使用YiCiFunc(string funcString, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas, double factorA, double factorB)重载", true)]
        public YiCiFunc(Func<double, double> func, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas, double factorA, double factorB)
            : base(func, mesh, anchor, attachCanvas)
        {
            InitFunc(anchor, factorA, factorB);
        }

        public YiCiFunc(string funcString, FuncMesh mesh, Anchor anchor, AttachCanvas attachCanvas, double factorA, double factorB)
            : base(funcString, mesh, anchor, attachCanvas)
        {
            InitFunc(anchor, factorA, factorB);
        }

        private void InitFunc(Anchor anchor, double factorA, double factorB)
        {
            FunctionType = FunctionType.YiCi;
            FactorA = factorA;
            FactorB = factorB;
            // With the three points InitPoints builds, Count / 2 is index 1, the point at the
            // board's horizontal centre; an empty AllPoints would throw here.
            Anchor.Position = AllPoints[AllPoints.Count / 2];
            anchor.OnPositionChanged += AnchorOnPositionChanged;
            Anchor.DragCompleted += AnchorOnDragCompleted;
            anchor.DragStarted += AnchorOnDragStarted;
            _drawingPoints = AllPoints.GetRange(0, AllPoints.Count);
        }

        internal override bool IsOutofView()
        {
            // Uses the same middle point as the anchor, so the line counts as out of view once
            // that point leaves Mesh.VisualBounds.
            return !Mesh.VisualBounds.Contains(AllPoints[AllPoints.Count / 2]);
        }

        private void AnchorOnDragStarted(object sender, DragStartedEventArgs e)
        {
            // Freezes what OnRender draws, so the line stays in its pre-drag place while the
            // stroke preview follows the anchor.
            _drawingPoints = AllPoints.GetRange(0, AllPoints.Count);
        }

        private void AnchorOnDragCompleted(object sender, DragCompletedEventArgs e)
        {
            // A fresh snapshot is taken, then the preview stroke is removed and the line redrawn.
            _drawingPoints = AllPoints.GetRange(0, AllPoints.Count);
            Strokes.Clear();
            Redraw();
        }

        private void AnchorOnPositionChanged(Point point, Point point1)
        {
            // Anchor moves outside a drag leave the line unchanged.
            if (IsDragging)
            {
                UpdateFactor(point1);
                Func = (x) => FactorA * x + FactorB;
                // Invariant culture keeps a dot as the decimal separator with at most 15 decimals,
                // and the parentheses keep a negative intercept readable; e.g. A = 2, B = -1.5
                // gives 2*x+(-1.5).
                FuncString = FormattableString.Invariant($"{FactorA:0.###############}*x+({FactorB:0.###############})");
                RaiseFuncMoved();
                InitPoints();
                RenderInAnimation();
            }
        }

        public override void Redraw()
        {
            base.Redraw();
            _drawingPoints = AllPoints.GetRange(0, AllPoints.Count);
        }

        protected override void RenderInAnimation()
        {
            Strokes.Clear();
            StylusPointCollection sc = new StylusPointCollection();
            // The stroke passes through the curve at the left edge, centre and right edge; pixel X
            // maps to (px - width / 2) / BasicSize.Width * GraduationTagScale, so width 800, basic
            // width 50 and scale 1 put the left edge at x = -8.
            StylusPoint sp = new StylusPoint(0, (BoardSize.Height / 2 - Func(-BoardSize.Width / 2 / Mesh.BasicSize.Width
                        * Mesh.GraduationTagScale) * Mesh.BasicSize.Width / Mesh.GraduationTagScale));
            sc.Add(sp);
            sp = new StylusPoint(BoardSize.Width / 2, (BoardSize.Height / 2 - Func(0)
                        * Mesh.BasicSize.Width / Mesh.GraduationTagScale));
            sc.Add(sp);
            sp = new StylusPoint(BoardSize.Width, (BoardSize.Height / 2 - Func(BoardSize.Width / 2 / Mesh.BasicSize.Width
                        * Mesh.GraduationTagScale) * Mesh.BasicSize.Width / Mesh.GraduationTagScale));
            sc.Add(sp);
            Strokes.Add(new Stroke(sc, new DrawingAttributes()
            {
                Width = 4,
                Height = 4,
                Color = Colors.Black,
                FitToCurve = true
            }));
        }

        private void UpdateFactor(Point point)
        {
            // Converts the anchor pixel to coordinates and solves B = y - A * x; e.g. board 800 x
            // 600, basic size 50 x 50, scale 1, A = 2, point (450, 200) gives x = 1, y = 2, so B =
            // 0.
            FactorB = ((BoardSize.Height / 2 - point.Y) / Mesh.BasicSize.Height * Mesh.GraduationTagScale) - FactorA * ((point.X - BoardSize.Width / 2) / Mesh.BasicSize.Width * Mesh.GraduationTagScale);
        }

        protected override void InitPoints()
        {
            #region 两点定一条完整的线

            // A line needs only the left-edge, centre and right-edge points, mapped as in
            // RenderInAnimation; the centre one is where the anchor is placed.
            AllPoints.Clear();
            Point point1 = new Point(0, (BoardSize.Height / 2 - Func(-BoardSize.Width / 2 / Mesh.BasicSize.Width
                        * Mesh.GraduationTagScale) * Mesh.BasicSize.Width / Mesh.GraduationTagScale));
            AllPoints.Add(point1);
            point1 = new Point(BoardSize.Width / 2, (BoardSize.Height / 2 - Func(0)
                        * Mesh.BasicSize.Width / Mesh.GraduationTagScale));
            AllPoints.Add(point1);
            point1 = new Point(BoardSize.Width, (BoardSize.Height / 2 - Func(BoardSize.Width / 2 / Mesh.BasicSize.Width
                        * Mesh.GraduationTagScale) * Mesh.BasicSize.Width / Mesh.GraduationTagScale));
            AllPoints.Add(point1);

            #endregion
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // The transparent 10-pixel line under the visible 4-pixel one widens the hit-testable
            // area, since WPF hit-tests a transparent brush.
            drawingContext.DrawLine(new Pen(Brushes.Transparent, 10), _drawingPoints.First(), _drawingPoints.Last());
            drawingContext.DrawLine(new Pen(FuncContext.FuncNormalBrush, 4), _drawingPoints.First(), _drawingPoints.Last());
        }

        public override FuncSaveInfo GetSaveInfo()
        {
            var funcSaveInfo = new YiCiFuncSaveInfo()
            {
                FunctionString = FuncString,
                FactorA = FactorA,
                FactorB = FactorB,
                FunctionType = FunctionType.YiCi,
            };
            return funcSaveInfo;
        }

        protected override void SetCreateFunctionSaveInfo(FuncSaveInfo saveInfo)
        {
            // A null or differently typed save info fails the pattern and throws; only the factors
            // and Func are restored here, not FuncString.
            if (saveInfo is not YiCiFuncSaveInfo info)
            {
                throw new ArgumentException("saveinfo type match error");
            }
            FactorA = info.FactorA;
            FactorB = info.FactorB;
            Func = (x) => FactorA * x + FactorB;
        }
    }
}
