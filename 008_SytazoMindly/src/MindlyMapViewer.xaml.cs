/*
 * Lays out a tree of mind-map nodes on concentric circles around a chosen center node, and lets
 * the user select, pan and zoom the result. A layout pass runs in a fixed order: it sizes each
 * subtree as an arc length, derives one ring radius per depth from those arcs, places every node
 * on its ring, adds the nodes to the visual tree, hands the radii to the branch view, and then
 * fits the view. Mouse and touch handlers then move the shared translate transform and
 * ViewerGrid's render transform.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Sytazo.Paint.Framework;
using Sytazo.Windows;

namespace Sytazo.Mindly
{
    public partial class MindlyMapViewer : UserControl
    {
        /// <summary>
        /// Taken from the explicitly set Width and Height, so every ring is centered on the middle
        /// of the control's declared size.
        /// </summary>
        private Point CenterPoint => new Point(Width / 2.0, Height / 2.0);

        private IMindlyNode currentCenterNode;

        public IMindlyNode CurrentCenterNode
        {
            get => currentCenterNode;
            private set
            {
                currentCenterNode = value;
            }
        }

        /// <summary>
        /// Smallest radius of the first ring; the rings are never drawn tighter than this, however
        /// few children there are.
        /// </summary>
        private const double EllipseBaseLength = 0 + 250;

        /// <summary>
        /// Arc gap between siblings that share a parent below the first ring.
        /// </summary>
        private const double NodeMargin = 20;

        /// <summary>
        /// Arc gap placed after each first-ring child, which separates the top-level subtrees.
        /// </summary>
        private const double SubTreeMargin = 20 * 2;

        private IViewerBranch branch;

        public IViewerBranch Branch
        {
            get => branch;
            set
            {
                branch = value;
                // The grid holds only the current branch view, so the old one is removed before
                // the new one is added.
                BranchGrid.Children.Clear();
                this.BranchGrid.Children.Add(value as FrameworkElement);
            }
        }

        /// <summary>
        /// Ring radius per depth: index 0 is the ring of the center's direct children. It must be
        /// filled before any position pass reads it.
        /// </summary>
        private List<double> EllipseRadiuses = new List<double>();

        public List<IMindlyNode> SelectedNodes = new List<IMindlyNode>();

        public MindlyMapViewer()
        {
            InitializeComponent();
        }

        public void ToMapViewerLayout(IMindlyNode centerNode)
        {
            if (centerNode == null)
                throw new ArgumentNullException(nameof(centerNode));

            // A center with no children leaves the current layout untouched.
            if (centerNode.ChildrenNodes.Count < 1)
                return;

            // The old center is shrunk back to normal size before it is replaced. On the first
            // call CurrentCenterNode is null, and InitializeNode ignores it.
            if (!centerNode.Equals(CurrentCenterNode))
                InitializeNode(CurrentCenterNode);

            CurrentCenterNode = centerNode;

            NodeViewer.Children.Clear();

            // The arcs are needed by the radius step, the radii by the position step, and the
            // positions by the fit step, so these calls must stay in this order.
            var arcsDic = GetNodesArcLength(centerNode);

            EllipseRadiuses = GetAllLevelEllipseInfo(centerNode, arcsDic);

            UpdateNodesPosition(centerNode, arcsDic, 0);

            AddToVisual(centerNode);

            Branch.SetBranchData(centerNode, EllipseRadiuses);

            AutoFitScale(arcsDic.Keys.ToList(), ((FrameworkElement)centerNode).Width / 2);
        }

        private void InitializeNode(IMindlyNode node)
        {
            if (node == null)
                return;

            (node as MindlyNode).SetNodeSize(NodeDatas.NormalNodeSize, true);
            node.SetChildrenFlagVisibility(Visibility.Visible);
        }

        private void AutoFitScale(List<IMindlyNode> allNodes, double padding)
        {
            // The rectangle starts as an empty size at the first node's center and grows to cover
            // every node's center. The dictionary keys hold only descendants, because the center
            // node sits at CenterPoint.
            Rect viewerBoundingRect = new Rect(allNodes.First().CenterPosition, new Size());
            allNodes.ForEach(x => viewerBoundingRect.Union(x.CenterPosition));

            // Padding on each side is half the center node's width, so nodes at the edges are not
            // cut through their middles.
            viewerBoundingRect = new Rect(new Point(viewerBoundingRect.X - padding, viewerBoundingRect.Y - padding),
                new Size(viewerBoundingRect.Width + 2 * padding, viewerBoundingRect.Height + 2 * padding));

            Point contentCenter = new Point(viewerBoundingRect.Left + viewerBoundingRect.Width / 2,
                viewerBoundingRect.Top + viewerBoundingRect.Height / 2);

            double scale = 1;

            // The view is only ever shrunk to fit. Content smaller than the control keeps a scale
            // of 1.
            if (viewerBoundingRect.Width > Width || viewerBoundingRect.Height > Height)
                scale = Math.Min(Width / viewerBoundingRect.Width, Height / viewerBoundingRect.Height);

            ScaleTransform scaleTransform = new ScaleTransform(scale, scale, contentCenter.X, contentCenter.Y);
            // This replaces any zoom matrix left by the wheel or touch handlers, so each layout
            // starts from a fresh scale.
            ViewerGrid.RenderTransform = new TransformGroup() { Children = new TransformCollection() { scaleTransform } };

            // This shifts the content center onto the control's center.
            Vector translateOffset = CenterPoint - contentCenter;
            ViewerTranslateTransform.X = translateOffset.X;
            ViewerTranslateTransform.Y = translateOffset.Y;
        }

        private void UpdateNodesPosition(IMindlyNode node, Dictionary<IMindlyNode, double> arcs, int level)
        {
            node.CenterPosition = CenterPoint;

            if (node.ChildrenNodes.Count == 0)
                return;

            double totalArcsLength = node.ChildrenNodes.Select(x => arcs[x]).Sum() + node.ChildrenNodes.Count * SubTreeMargin;
            double ellipseLength = GetEllipseLength(EllipseRadiuses[level]);

            // When the children need less than a full circle, the circumference is replaced by
            // their total, so they spread over 360 degrees. For example, arcs summing to 1000 with
            // 4 children give 1160, which is under 2π·250 ≈ 1571. A child with arc 250 then gets
            // 77.6° and each gap gets 12.4°, totalling 360°.
            if (totalArcsLength < ellipseLength)
                ellipseLength = totalArcsLength;

            double margin = SubTreeMargin * 360 / ellipseLength;
            // Vector is a struct, so Normalize changes only this local copy.
            var direction = node.ChildrenRotation?.StartVector ?? NodeDatas.InitializeVector;
            direction.Normalize();

            for (int i = 0; i < node.ChildrenNodes.Count; i++)
            {
                var child = node.ChildrenNodes[i];

                double currentAngle = arcs[child] / ellipseLength * 360;
                // The first child sits exactly on the start direction. Each later child first
                // turns by half its own angle, after the previous step turned by the previous
                // child's half-angle plus the gap.
                if (i > 0)
                    direction = ShapeElementHelper.GetRotateVector(direction, currentAngle / 2);

                child.CenterPosition = direction * EllipseRadiuses[level] + CenterPoint;

                UpdateChildrenPosition(child.ChildrenNodes, direction, arcs, level + 1);

                direction = ShapeElementHelper.GetRotateVector(direction, currentAngle / 2 + margin);
            }
        }

        private List<double> GetAllLevelEllipseInfo(IMindlyNode node, Dictionary<IMindlyNode, double> arcLengthes)
        {
            List<double> radiuses = new List<double>();

            var mainEllipseLength = node.ChildrenNodes.Select(x => arcLengthes[x]).Sum() + node.ChildrenNodes.Count * SubTreeMargin;
            // The first ring is large enough for all first-level arcs, but never smaller than the
            // base radius.
            var mainEllipseRadius = Math.Max(mainEllipseLength / Math.PI / 2, EllipseBaseLength);

            radiuses.Add(mainEllipseRadius);

            var list = node.ChildrenNodes;

            // One more ring is added for each deeper level that still has nodes. Every ring is a
            // whole multiple of the first radius, for example 250, 500, 750.
            while (list.Any(x => x.ChildrenNodes.Any()))
            {
                List<IMindlyNode> children = new List<IMindlyNode>();

                foreach (var branch in list)
                {
                    children.AddRange(branch.ChildrenNodes);
                }
                radiuses.Add(radiuses.Last() + mainEllipseRadius);
                list = children;
            }

            return radiuses;
        }

        private void UpdateChildrenPosition(List<IMindlyNode> children, Vector centerVector,
            Dictionary<IMindlyNode, double> arcs, int level)
        {
            if (children.Count == 0)
                return;

            Vector direction = centerVector;
            direction.Normalize();
            // Only count−1 gaps are added, so the fan is symmetric around the parent's direction.
            double totalArcsLength = children.Sum(x => arcs[x]) + NodeMargin * (children.Count - 1);

            double ellipseLength = GetEllipseLength(EllipseRadiuses[level]);

            double margin = NodeMargin / ellipseLength * 360;

            double rotateAngle = 360 * totalArcsLength / ellipseLength;

            // The direction turns back by half the fan's angle, then walks forward across the fan.
            // This centers the children on the parent's ray. The angle is not clamped to 360°.
            direction = ShapeElementHelper.GetRotateVector(direction, -rotateAngle / 2);

            foreach (var child in children)
            {
                double currentAngle = arcs[child] / ellipseLength * 360;
                direction = ShapeElementHelper.GetRotateVector(direction, currentAngle / 2);

                child.CenterPosition = direction * EllipseRadiuses[level] + CenterPoint;

                UpdateChildrenPosition(child.ChildrenNodes, direction, arcs, level + 1);

                direction = ShapeElementHelper.GetRotateVector(direction, currentAngle / 2 + margin);
            }
        }

        private double GetEllipseLength(double radius)
        {
            return Math.PI * radius * 2;
        }

        private void AddToVisual(IMindlyNode node)
        {
            this.NodeViewer.Children.Add(node as FrameworkElement);

            foreach (var child in node.ChildrenNodes)
            {
                AddToVisual(child);
            }
        }

        private Dictionary<IMindlyNode, double> GetNodesArcLength(IMindlyNode root)
        {
            Dictionary<IMindlyNode, double> info = new Dictionary<IMindlyNode, double>();

            // Every leaf uses the width of the center's first child as its arc. The caller
            // guarantees at least one child.
            var nodeWidth = ((FrameworkElement)root.ChildrenNodes[0]).Width;

            foreach (var child in root.ChildrenNodes)
                GetNodeArcLength(child, 1, nodeWidth, info);

            return info;
        }

        private double GetNodeArcLength(IMindlyNode node, int level, double nodeWidth, Dictionary<IMindlyNode, double> info)
        {
            if (node.ChildrenNodes.Count == 0)
            {
                info[node] = nodeWidth;
                return nodeWidth;
            }

            double arcLength = 0;
            foreach (var child in node.ChildrenNodes)
            {
                arcLength += GetNodeArcLength(child, level + 1, nodeWidth, info);
            }

            arcLength += (node.ChildrenNodes.Count - 1) * NodeMargin;
            // Deeper rings are larger, so an inner node's arc is the children's arc shrunk by
            // level/(level+1). For example, at level 1, two leaves of width 100 give
            // (100+100+20)·1/2 = 110. That is kept because it exceeds 100.
            arcLength *= (double)level / (level + 1);
            // A node never gets less arc than one leaf width.
            var nodeArcLength = Math.Max(arcLength, nodeWidth);
            info[node] = nodeArcLength;
            return nodeArcLength;
        }

        private bool isDrag;

        private bool dragging;

        private Point lastLeftDragPoint;

        private void MainGrid_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            dragging = false;
            lastLeftDragPoint = e.GetPosition(this);
            isDrag = true;

            if (e.OriginalSource is not FrameworkElement element)
                return;

            var node = GetClickedMindlyNode(element);

            // Clicking an already selected node, or empty space, leaves the selection as it is.
            // Otherwise the selection becomes just the clicked node.
            if (node == null || SelectedNodes.Contains(node))
                return;

            ClearSelectedNodes();
            node.SetNodeState(true);
            SelectedNodes.Add(node);
        }

        public void ClearSelectedNodes()
        {
            SelectedNodes.ForEach(x =>
            {
                var node = x as MindlyNode;

                node.SetNodeState(false);

                // Deselected nodes also leave text-edit mode, so no editor stays open on an
                // unselected node.
                if (node.TextEditor.IsEditable)
                    node.TextEditor.IsEditable = false;
            });

            SelectedNodes.Clear();
        }


        private MindlyNode GetClickedMindlyNode(FrameworkElement element)
        {
            return element.VisualAncestor<MindlyNode>();
        }

        private void MainGrid_OnMouseMove(object sender, MouseEventArgs e)
        {
            if (!isDrag || e.LeftButton != MouseButtonState.Pressed)
                return;

            var dragPoint = e.GetPosition(this);

            if (!dragging)
            {
                // A press only becomes a pan after the pointer moves 20 pixels, so plain clicks do
                // not nudge the view.
                if ((dragPoint - lastLeftDragPoint).Length < 20)
                    return;
            }

            if (!dragging)
            {
                dragging = true;
                // Capturing the grid keeps move events arriving while the pointer is outside it.
                Mouse.Capture(MainGrid);
            }

            var dragOffset = dragPoint - lastLeftDragPoint;

            ViewerTranslateTransform.X += dragOffset.X;
            ViewerTranslateTransform.Y += dragOffset.Y;

            // The stored point advances on every move, so each offset is incremental.
            lastLeftDragPoint = dragPoint;
        }

        private void MainGrid_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            // dragging is not reset here. It is reset on the next mouse down.
            isDrag = false;
            Mouse.Capture(null);
        }

        private void MainGrid_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            var position = e.GetPosition(ViewerGrid);

            // Only the sign of Delta is used: each wheel event scales by 1.1 up or 0.9 down,
            // whatever the delta's magnitude.
            var scale = 1 + e.Delta / (double)Math.Abs(e.Delta) * 0.1;

            ScaleViewerGrid(scale, position);
        }

        private void ScaleViewerGrid(double scale, Point position)
        {
            Matrix scaleMatrix = this.ViewerGrid.RenderTransform.Value;
            // Prepending applies the scale in ViewerGrid's own coordinates before the existing
            // transform, so the point under the cursor stays in place.
            scaleMatrix.ScaleAtPrepend(scale, scale, position.X, position.Y);
            this.ViewerGrid.RenderTransform = new MatrixTransform(scaleMatrix);
        }

        private void MindlyMapViewer_OnManipulationDelta(object sender, ManipulationDeltaEventArgs e)
        {
            var translateOffset = e.DeltaManipulation.Translation;
            ViewerTranslateTransform.X += translateOffset.X;
            ViewerTranslateTransform.Y += translateOffset.Y;

            // The pinch center is converted into ViewerGrid coordinates, which is what
            // ScaleViewerGrid expects.
            var position = TranslatePoint(e.ManipulationOrigin, ViewerGrid);

            // The larger axis scale is used, so the zoom stays uniform.
            ScaleViewerGrid(Math.Max(e.DeltaManipulation.Scale.X, e.DeltaManipulation.Scale.Y), position);
        }
    }
}
