/*
 * Draws the ring-and-arc skeleton of a radial layout with one shared pen. SetBranchData stores the
 * centre node and a copied list of ring radii and makes sure a pen exists. OnRender circles the
 * centre at the first radius, then recurses through the tree, giving each node that has children a
 * radial stub and an arc from its first child to its last. Every stub and arc goes into one
 * StreamGeometry that is stroked once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Sytazo.Mindly
{
    public class EllipseViewerBranch : Border, IViewerBranch
    {
        /// <summary>
        /// Rebuilt whenever Stroke or StrokeThickness changes; SetBranchData creates it only if
        /// neither setter has run.
        /// </summary>
        Pen pen;
        IMindlyNode rootNode;
        List<double> radiusList;

        public Brush Stroke
        {
            get => stroke;
            set
            {
                stroke = value;
                pen = new Pen(value, StrokeThickness);
                InvalidateVisual();
            }
        }

        Brush stroke = Brushes.Black;

        public float StrokeThickness
        {
            get => strokeThickness;
            set
            {
                strokeThickness = value;
                pen = new Pen(Stroke, value);
                InvalidateVisual();
            }
        }
       
        float strokeThickness = 1f;

        public void SetBranchData(IMindlyNode centerNode, IEnumerable<double> radiusList)
        {
            this.rootNode = centerNode;
            this.radiusList = radiusList.ToList();

            if (pen == null)
            {
                pen = new Pen(Stroke, StrokeThickness);
            }

            InvalidateVisual();
        }

        protected override void OnRender(DrawingContext dc)
        {
            base.OnRender(dc);

            // Nothing is drawn until SetBranchData has been called.
            if (rootNode == null || radiusList == null)
            {
                return;
            }

            //绘制圆心上的圆
            dc.DrawEllipse(
                null,
                this.pen,
                rootNode.CenterPosition,
                radiusList[0],
                radiusList[0]);
            StreamGeometry shape = new StreamGeometry();
            using (var context = shape.Open())
            {
                DrawBranch(context, rootNode.ChildrenNodes, 1);
            }
            dc.DrawGeometry(null, pen, shape);
        }

        /// <summary>
        /// level is the node's depth, 1 for the root's children; radiusList needs an entry for
        /// every depth reached by a node with children, or the indexing throws.
        /// </summary>
        void DrawBranch(StreamGeometryContext context, List<IMindlyNode> nodes, int level)
        {
            foreach (var node in nodes)
            {
                // Leaves get neither stub nor arc, but their siblings are still processed.
                if (node.ChildrenNodes.Count == 0)
                {
                    continue;
                }
                Vector vec = node.CenterPosition - rootNode.CenterPosition;
                vec.Normalize();

                // The stub runs outward from the node by the gap between its ring and the previous
                // one; e.g. radii 50 and 120 at level 1 give a length of 70.
                Point start = node.CenterPosition + vec * (radiusList[level] - radiusList[level - 1]);
                context.BeginFigure(node.CenterPosition, false, false);
                context.LineTo(start, true, true);

                Point p1 = node.ChildrenNodes.First().CenterPosition;
                Point p2 = node.ChildrenNodes.Last().CenterPosition;
                context.BeginFigure(p1, false, false);
                // AngleBetween is signed, in degrees from -180 to 180; adding 360 to negatives
                // puts it in 0..360, so e.g. -90 becomes 270 and the large arc is chosen.
                double angle = Vector.AngleBetween(p1 - rootNode.CenterPosition, p2 - rootNode.CenterPosition);
                if (angle < 0)
                {
                    angle += 360;
                }
                context.ArcTo(
                    node.ChildrenNodes.Last().CenterPosition,
                    new Size(radiusList[level], radiusList[level]),
                    0,
                    angle > 180,
                    SweepDirection.Clockwise,
                    true,
                    true);
                DrawBranch(context, node.ChildrenNodes, level + 1);
            }
        }
    }
}
