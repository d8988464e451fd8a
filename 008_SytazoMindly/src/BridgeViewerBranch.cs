/*
 * Builds and paints the connectors between a node tree's parents and children. SetBranchData walks
 * the tree from the given root depth-first and turns each parent-child pair into one BridgeInfo: a
 * band shape plus a gradient that blends from the parent's fill colour to the child's. OnRender
 * then fills every stored band in walk order. Node positions are read only when SetBranchData
 * runs, so moved nodes need another call.
 */
using Sytazo.Paint.Framework;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Sytazo.Mindly
{
    public class BridgeViewerBranch : Border, IViewerBranch
    {
        IMindlyNode node;
        readonly List<BridgeInfo> infos = new List<BridgeInfo>();

        public void SetBranchData(IMindlyNode rootNode, IEnumerable<double> radiusList)
        {
            this.node = rootNode;

            // Clearing first stops bridges from an earlier tree from being drawn again.
            infos.Clear();

            GetBridgeInfoFromNode(rootNode, infos);

            InvalidateVisual();
        }

        /// <summary>
        /// Appends in pre-order, so a parent's bridge comes before those of its descendants and
        /// deeper bridges paint over it.
        /// </summary>
        void GetBridgeInfoFromNode(IMindlyNode node, List<BridgeInfo> infos)
        {
            foreach (IMindlyNode child in node.ChildrenNodes)
            {
                var info = GetBridgeInfo(node, child);
                infos.Add(info);
                GetBridgeInfoFromNode(child, infos);
            }
        }

        BridgeInfo GetBridgeInfo(IMindlyNode from, IMindlyNode to)
        {
            Point fromPoint = from.CenterPosition;
            Point toPoint = to.CenterPosition;
            Vector vec = toPoint - fromPoint;
            vec.Normalize();

            // Each end sits 4 units inside its node's circle along the line between centres, so
            // the band overlaps the node edges; toPointRelative lies on the parent side despite
            // its name.
            Point toPointRelative = fromPoint + vec * (from.Radius - 4);
            Point fromPointRelative = toPoint - vec * (to.Radius - 4);

            var info = new BridgeInfo();
            info.Geometry = this.GetGeometryFromPoints(toPointRelative, fromPointRelative);
            // The gradient points are rescaled into 0..1 of the shape's bounds because a
            // LinearGradientBrush maps relative to the bounding box by default; e.g. Left 100,
            // Width 50 and X 110 give 0.2.
            var rect = info.Geometry.Bounds;
            var start = new Point(
                (toPointRelative.X - rect.Left) / rect.Width,
                (toPointRelative.Y - rect.Top) / rect.Height);

            var end = new Point(
                (fromPointRelative.X - rect.Left) / rect.Width,
                (fromPointRelative.Y - rect.Top) / rect.Height);
            // Both Fill values must be SolidColorBrush, or the cast throws InvalidCastException.
            info.Brush = this.GetGradientBrush((SolidColorBrush)from.Fill, (SolidColorBrush)to.Fill, start, end);

            return info;
        }

        LinearGradientBrush GetGradientBrush(SolidColorBrush from, SolidColorBrush to, Point start, Point end)
        {
            var linearBrush = new LinearGradientBrush
            {
                StartPoint = start,
                EndPoint = end,
            };
            linearBrush.GradientStops.Add(new GradientStop(from.Color, 0));
            linearBrush.GradientStops.Add(new GradientStop(to.Color, 1));

            return linearBrush;
        }

        /// <summary>
        /// The band is 40 wide at each end, and each corner arc of size 16 cuts 16 across and 16
        /// along, so the long sides run only 8 apart in the middle (-20+16 and 20-16).
        /// </summary>
        Geometry GetGeometryFromPoints(Point from, Point to)
        {
            StreamGeometry shape = new StreamGeometry();
            Vector vec = to - from;
            vec.Normalize();

            Vector v = ShapeElementHelper.GetRotateVector(vec, 90);
            Point p1 = from - v * 40.0 / 2;
            Point p3 = from + v * 40.0 / 2;
            Point p2 = p1 + v * 16 + vec * 16;
            Point p4 = p3 - v * 16 + vec * 16;
            Point p5 = to - v * 40.0 / 2;
            Point p7 = to + v * 40.0 / 2;
            Point p6 = p5 + v * 16 - vec * 16;
            Point p8 = p7 - v * 16 - vec * 16;

            using (var context = shape.Open())
            {
                Size arcSize = new Size(16, 16);
                // The figure is filled and closed, so after the last arc ends at p3 the closing
                // segment runs straight back to p1; the segments are unstroked since only fill is
                // drawn.
                context.BeginFigure(p1, true, true);
                context.ArcTo(p2, arcSize, 0, false, SweepDirection.Counterclockwise, false, true);
                context.LineTo(p6, false, true);
                context.ArcTo(p5, arcSize, 0, false, SweepDirection.Counterclockwise, false, true);
                context.LineTo(p7, false, true);
                context.ArcTo(p8, arcSize, 0, false, SweepDirection.Counterclockwise, false, true);
                context.LineTo(p4, false, true);
                context.ArcTo(p3, arcSize, 0, false, SweepDirection.Counterclockwise, false, true);
            }

            return shape;
        }
        /// <summary>
        /// No pen is passed, so only the gradient fill shows.
        /// </summary>
        protected override void OnRender(DrawingContext dc)
        {
            foreach (var item in infos)
            {
                dc.DrawGeometry(item.Brush, null, item.Geometry);
            }
        }

        class BridgeInfo
        {
            public Geometry Geometry { get; set; }
            public LinearGradientBrush Brush { get; set; }
        }
    }
}
