/*
 * Hosts a mind map whose center node can be shown in three views: the 2D NodeLayer, a lazily built
 * NodeLayer3D, or the MapViewer grid. Which view is active is read from grid visibility and the
 * IsAt3DMode flag, and CurrentCenterNode, SelectedNodes and ClearSelectedNodes forward to that
 * view. Node clicks bubble up as NodeClickedEvent and become a parent-to-child or child-to-parent
 * move. In 2D each move plays a storyboard whose completion handler finishes the swap, so state is
 * handed over through fields. The current center's parent is moved into ParentContainer, and
 * LinkLine points at the center's on-screen position. In corner mode the layer is enlarged and
 * offset by the values CalculateExactDataBySize derives from the map size.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using Sytazo.Paint.Framework;

namespace Sytazo.Mindly
{
    /// <summary>
    /// MindlyMap.xaml 的交互逻辑
    /// </summary>
    public partial class MindlyMap : UserControl
    {
        public MindlyMap()
        {
            InitializeComponent();
            // Registered as a class-level routed handler, so clicks raised by any MindlyNode
            // inside this control reach NodeOnClick, including those re-raised from
            // ParentContainer.
            AddHandler(MindlyNode.NodeClickedEvent, new EventHandler<RoutedEventArgs>(NodeOnClick));
        }

        public void SetMapSize(double width,double height)
        {
            // Corner geometry is computed from the arguments rather than from Width and Height, so
            // the order of these steps does not affect it.
            CalculateExactDataBySize(width, height);

            Width = width;
            Height = height;

        }

        public void RefreshCurrentCenterNodeChildrenRotation()
        {
            CurrentCenterNode.ChildrenRotation = NodeLayer.GetChildrenRotation();
        }

        private void CalculateExactDataBySize(double width, double height)
        {
            // Solves width / 2 = r * (0.5 + cos 30°); e.g. width 1366 gives 683 / 1.366 = 500, so
            // the corner layer becomes 1000 x 1000.
            var r = width / 2 / (0.5 + Math.Cos(MathUtil.DegToRad(30)));


            _nodeLayerSize = new Size(r * 2, r * 2);
            // With width 1366, height 768 and r 500 this is (1116, 518), a quarter of the layer
            // size in from the bottom-right corner.
            var center = new Point(width - r / 2, height - r / 2);

            // Continuing the example, the margin is (1116 - 683, 518 - 384) = (433, 134), measured
            // from the top-left of the control.
            _nodeLayerMargin = new Thickness(center.X - width / 2, center.Y - height / 2, 0, 0);

            // Scales the offset from the 1000-wide reference layer to the new layer width. It
            // starts from the reference offset, so repeated calls give the same result.
            _centerPositionToCornerNode = new Vector(CornerOffsetReference.X * _nodeLayerSize.Width / 1000,
                CornerOffsetReference.Y * _nodeLayerSize.Width / 1000);

        }

        private MindlyNode _root;

        public MindlyNode RootNode => _root;

        /// <summary>
        /// With updateLayout false the node is only stored as the root and sized as a center;
        /// To2DLayer and To3DLayer later fall back to it when no other center exists.
        /// </summary>
        public void SetRootNode(MindlyNode node,bool updateLayout)
        {
            // Detaches the previous center and its displayed parent before the root changes, so
            // nothing stays in ParentContainer.
            if (NodeLayer.CenterNode!=null)
            {
                ClearNodeData();
            }
            _root = node;
            node.SetNodeSize(NodeDatas.CenterNodeSize,true);

            if (updateLayout) NodeLayer.CenterNode = _root;
        }

        /// <summary>
        /// Returns whichever list belongs to the visible view. The 3D layer has no branch here, so
        /// in 3D mode the 2D layer's list is returned.
        /// </summary>
        public List<IMindlyNode> SelectedNodes
        {
            get
            {
                if (!IsAtMindViewerMode)
                    return NodeLayer.SelectedNodes;
                else
                    return MapViewer.SelectedNodes;
            }
        }

        public void ClearSelectedNodes()
        {
            if (!IsAtMindViewerMode)
                NodeLayer.ClearSelectedNodes();
            else
                MapViewer.ClearSelectedNodes();

        }

        /// <summary>
        /// Order matters: the rotation is saved and the selection cleared while the 2D layer is
        /// still the active view, because IsAtMindViewerMode flips as soon as the grid visibilities
        /// change below.
        /// </summary>
        public void SwitchToMindlyViewer(IMindlyNode centerNode)
        {
            RefreshCurrentCenterNodeChildrenRotation();
            ClearSelectedNodes();
            if (NodeLayer.CenterNode!=null)
            {
                ClearNodeData();
            }
            NodeGrid.Visibility = Visibility.Collapsed;
            MapViewerGrid.Visibility = Visibility.Visible;

            ((MindlyNode)centerNode).SetNodeSize(NodeDatas.CenterNodeSize, true);

            MapViewer.ToMapViewerLayout(centerNode);
        }

        public IViewerBranch MapviewerBranch
        {
            get { return MapViewer.Branch; }
            set { MapViewer.Branch = value; }
        }

        /// <summary>
        /// The viewer check comes first, so a visible MapViewer wins even when the 3D flag is also
        /// set.
        /// </summary>
        public IMindlyNode CurrentCenterNode
        {
            get
            {
                if (IsAtMindViewerMode)
                {
                    return MapViewer.CurrentCenterNode;
                }
                else if (IsAt3DMode)
                {
                    return _nodeLayer3D.CenterNode;
                }
                else
                {
                    return NodeLayer.CenterNode;
                }
            }
        }

        /// <summary>
        /// Requires NodeLayer.CenterNode to be non-null; both callers check this first. Undoes what
        /// SetMindlyNodeParentState did to the parent, then shrinks the center and resets the layer
        /// rotation.
        /// </summary>
        private void ClearNodeData()
        {
            if (NodeLayer.CenterNode.ParentNode != null)
            {
                var parent = (MindlyNode)NodeLayer.CenterNode.ParentNode;
                ParentContainer.Children.Remove(parent);
                parent.SetNodeSize(NodeDatas.NormalNodeSize, true);
                parent.SwitchToCorrectLayout(false);
            }
            NodeLayer.CenterNode.SetNodeSize(NodeDatas.NormalNodeSize, true);
            NodeLayer.SetLayerRotation(0);

            NodeLayer.CenterNode = null;
            LinkLine.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// No separate flag is kept; the viewer mode is simply whether MapViewerGrid is visible.
        /// </summary>
        public bool IsAtMindViewerMode => MapViewerGrid.Visibility == Visibility.Visible;

        /// <summary>
        /// Layer size used in corner mode, recomputed by CalculateExactDataBySize. The 2D field
        /// below is the fixed size used in normal mode.
        /// </summary>
        private Size _nodeLayerSize = new Size(1000, 1000);
        private Size _nodeLayerSize2D = new Size(560, 560);

        private Thickness _nodeLayerMargin = new Thickness(400, 100, 0, 0);

        //角节点时的偏移
        private Vector _centerPositionToCornerNode = CornerOffsetReference;
        /// <summary>
        /// Defined for a 1000-wide layer; CalculateExactDataBySize rescales it to the current
        /// corner layer width.
        /// </summary>
        private static readonly Vector CornerOffsetReference = new Vector(0, -148);

        /// <summary>
        /// Re-enters the 2D layer from the viewer with the given node as center, resizing the layer
        /// if its corner mode differs from the layer's current layout.
        /// </summary>
        public void SwitchToNodeLayer(MindlyNode node)
        {
            ClearSelectedNodes();

            SwitchViewerToNodeLayer();

            node.SetNodeSize(NodeDatas.CenterNodeSize, true);
            // True when the layer currently has the corner-mode width within 0.01, i.e. it is laid
            // out for corner mode; passed on as the old mode.
            bool oldModeTo2D = Math.Abs(NodeLayer.Width - _nodeLayerSize.Width) < 0.01;

            SwitchLayerToCorrectMode(node, oldModeTo2D, node.AtCornerMode);

            NodeLayer.CenterNode = node;

            // Must run after the center is set so the node's parent is moved into ParentContainer
            // and the link line points at the new center.
            SetMindlyNodeParentState(node);


        }

        /// <summary>
        /// Holds the child index from the corner-mode request until the storyboard completes and
        /// the corner layout is applied.
        /// </summary>
        private int switchIndex = -1;
        private void NodeLayer_OnSwitchToCornerMode(object sender, SwitchModeEventArgs e)
        {
            switchIndex = e.NodeIndex;
            var switchStoryBoard = (Storyboard)Resources["SwitchToCornerBoard"];
            switchStoryBoard.Begin();
        }

        /// <summary>
        /// The layer is resized and the center repositioned before the corner layout, and the saved
        /// ChildrenRotation is cleared so it is not reused for the corner arrangement.
        /// </summary>
        private void SwitchToCornerBoard_OnCompleted(object sender, EventArgs e)
        {
            SwitchLayerUIToCornerMode(NodeLayer.CenterNode);

            NodeLayer.CenterNode.ChildrenRotation = null;

            NodeLayer.SwitchToCornerModeLayout(StandardData.CornerStartVector,StandardData.CornerPerAngle,switchIndex);
        }

        public void SwitchLayerUIToCornerMode(MindlyNode centerNode)
        {
            NodeLayer.Width = _nodeLayerSize.Width;
            NodeLayer.Height = _nodeLayerSize.Height;
            NodeLayer.Margin = _nodeLayerMargin;

            SetCenterNodePosition(centerNode, true);

        }

        public void InsertMediaToSelectedNode(Element element,string filePath)
        {
            foreach (var node in SelectedNodes)
            {
                ((MindlyNode) node).InsertMediaItem(element, filePath);
            }

        }

        private void SwitchLayerUIToNormalMode(MindlyNode centerNode)
        {
            NodeLayer.Width = _nodeLayerSize2D.Width;
            NodeLayer.Height = _nodeLayerSize2D.Height;
            NodeLayer.Margin = new Thickness();

            SetCenterNodePosition(centerNode, false);
        }

        /// <summary>
        /// Places the center node at the layer's middle, shifted by the corner offset in corner
        /// mode; e.g. a 1000-wide layer with offset (0, -148) puts it at (500, 352).
        /// </summary>
        private void SetCenterNodePosition(MindlyNode centerNode, bool isCornerMode)
        {
            Point center = new Point(NodeLayer.Width / 2, NodeLayer.Height / 2);
            Point centerPosition = isCornerMode ? center + _centerPositionToCornerNode : center;

            centerNode.CenterPosition = centerPosition;

            // A root center has no parent, so there is no link line to update.
            if (centerNode.ParentNode == null)
            {
                return;
            }
            // Forces a layout pass on the resized layer before the link line is repositioned.
            NodeLayer.UpdateLayout();
            UpdateLinkLine(centerNode, Visibility.Visible);

        }
        private void NodeOnClick(object sender, RoutedEventArgs e)
        {
            // The node is taken from OriginalSource, so the click event must be raised by the node
            // itself.
            var node = (MindlyNode)e.OriginalSource;

            if (!IsAt3DMode)
                NodeLayerCenterNodeChanged(NodeLayer.CenterNode, node);
            else
                NodeLayer3DCenterNodeChanged(_nodeLayer3D.CenterNode, node);
        }

        /// <summary>
        /// 角节点与普通节点之间切换
        /// </summary>
        /// <param name="newNode"></param>
        /// <param name="isOldNodeAtCornerMode"></param>
        /// <param name="isNewNodeAtCornerMode"></param>
        private void SwitchLayerToCorrectMode(MindlyNode newNode, bool isOldNodeAtCornerMode, bool isNewNodeAtCornerMode)
        {
            // Only a change of mode resizes the layer; if the mode is unchanged, the last branch
            // just repositions the center node.
            if (isOldNodeAtCornerMode && !isNewNodeAtCornerMode)
            {
                SwitchLayerUIToNormalMode(newNode);

            }
            else if (!isOldNodeAtCornerMode && isNewNodeAtCornerMode)
            {
                SwitchLayerUIToCornerMode(newNode);

            }
            else
            {
                SetCenterNodePosition(newNode, isNewNodeAtCornerMode);
            }
        }

        /// <summary>
        /// Shows or hides the add buttons by attaching or detaching the button layer in the
        /// operation grid.
        /// </summary>
        public void SetAddButtonVisibility(Visibility visibility)
        {
            if (visibility == Visibility.Visible)
                NodeLayer.OperationGrid.Children.Add(NodeLayer.ButtonLayer);
            else
                NodeLayer.OperationGrid.Children.Remove(NodeLayer.ButtonLayer);
        }

        private void SwitchViewerToNodeLayer()
        {
            NodeGrid.Visibility = Visibility.Visible;
            MapViewerGrid.Visibility = Visibility.Collapsed;
            // The viewer's node visuals are emptied so nodes can be shown by the node layer again.
            MapViewer.NodeViewer.Children.Clear();
        }


        private bool _isAt3DMode;

        public bool IsAt3DMode
        {
            get => _isAt3DMode;
            private set => _isAt3DMode = value;
        }

        /// <summary>
        /// Hands the current 2D center to the 3D layer, falling back to the root if the 2D layer
        /// has none; the 3D layer is built on first use and only has its camera reset afterwards.
        /// </summary>
        public void To3DLayer()
        {
            // Runs before the 3D flag is set so CurrentCenterNode still resolves to the 2D center
            // whose rotation is saved.
            RefreshCurrentCenterNodeChildrenRotation();
            IsAt3DMode = true;
            var oldNode = NodeLayer.CenterNode;
            NodeLayer.CenterNode = null;
            NodeLayer.Visibility = Visibility.Collapsed;

            if (_nodeLayer3D == null)
            {
                _nodeLayer3D = Create3DLayer();
                NodeGrid.Children.Add(_nodeLayer3D);
            }
            else
            {
                _nodeLayer3D.SetCameraPosition();
            }

            if (IsAtMindViewerMode)
            {
                SwitchViewerToNodeLayer();
            }

            _nodeLayer3D.Visibility = Visibility.Visible;
            NodeLayer.SetLayerRotation(0);

            _nodeLayer3D.CenterNode = oldNode ?? _root;

            // The link line is shown only when the new center has a parent to point back to.
            UpdateLinkLine(_nodeLayer3D.CenterNode, _nodeLayer3D.CenterNode.ParentNode != null ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// Reverse of To3DLayer: the 3D center, or the root if the 3D layer was never created or
        /// had no center, becomes the 2D center.
        /// </summary>
        public void To2DLayer()
        {
            IsAt3DMode = false;
            var oldNode = _root;
            if (_nodeLayer3D != null)
            {
                oldNode = _nodeLayer3D.CenterNode;
                _nodeLayer3D.CenterNode = null;
                _nodeLayer3D.Visibility = Visibility.Collapsed;
            }
            if (IsAtMindViewerMode)
            {
                SwitchViewerToNodeLayer();
            }

            NodeLayer.Visibility = Visibility.Visible;

            oldNode = oldNode ?? _root;

            oldNode.SetNodeSize(NodeDatas.CenterNodeSize, true);
            NodeLayer.CenterNode = oldNode;

            UpdateLinkLine(oldNode, oldNode.ParentNode != null ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// Fixed 800 x 600 size; it is not recalculated from SetMapSize.
        /// </summary>
        private NodeLayer3D Create3DLayer()
        {
            NodeLayer3D layer3D = new NodeLayer3D()
            {
                Width = 800,
                Height = 600
            };
            return layer3D;
        }

        /// <summary>
        /// 3D counterpart of the 2D click handling: no animation, the old center is restored as a
        /// normal node and the new one set directly.
        /// </summary>
        private void NodeLayer3DCenterNodeChanged(MindlyNode oldNode, MindlyNode newNode)
        {
            if (IsAtMindViewerMode)
            {
                SwitchViewerToNodeLayer();
            }

            RemoveParentVisualFromNode(oldNode);
            if (newNode.ParentNode == null)
                LinkLine.Visibility = Visibility.Collapsed;

            // The old center shows its children marker again only if it has children.
            if (oldNode.ChildrenNodes.Count > 0)
                oldNode.SetChildrenFlagVisibility(Visibility.Visible);
            oldNode.SetNodeSize(NodeDatas.NormalNodeSize, true);
            SetNodelayerCenterNode(newNode);
        }

        private NodeLayer3D _nodeLayer3D;

        private bool _animationVisible = true;
        public bool AnimationVisible
        {
            get => _animationVisible;
            set => _animationVisible = value;
        }
        /// <summary>
        /// A click while the node grid is hidden returns to the node layer centered on the clicked
        /// node; a click on the current center is ignored.
        /// </summary>
        private void NodeLayerCenterNodeChanged(MindlyNode oldNode, MindlyNode newNode)
        {
            if (NodeGrid.Visibility == Visibility.Collapsed)
            {
                SwitchToNodeLayer(newNode);
                return;
            }
            if (oldNode.Equals(newNode))
            {
                return;
            }

            // Saves the old center's child arrangement so it can be restored when the node becomes
            // center again.
            oldNode.ChildrenRotation = NodeLayer.GetChildrenRotation();

            // Only a direct child of the old center takes the parent-to-child path; any other
            // clicked node is handled as a move to the parent.
            if (newNode.ParentNode != null && newNode.ParentNode.Equals(oldNode))
            {
                ParentToChild(oldNode, newNode);
            }
            else
            {
                ChildToParent(oldNode, newNode);
            }

        }

        /// <summary>
        /// Carry the nodes from ParentToChild to ParentToChildBoard_OnCompleted, where the swap is
        /// finished after the animation.
        /// </summary>
        private MindlyNode newNode1;
        private MindlyNode oldNode2;

        private void ParentToChild(MindlyNode parentNode, MindlyNode childNode)
        {
            childNode.SetNodeSize(NodeDatas.CenterNodeSize, true);

            newNode1 = childNode;
            oldNode2 = parentNode;

            // A corner-mode parent is moved to the layer's center point first, so the link line
            // and the animation start from there.
            if (parentNode.AtCornerMode)
            {
                parentNode.CenterPosition = NodeLayer.CenterPoint;
            }
            // Hides the add grid and ParentContainer and draws the link line from parent to child
            // while the move plays.
            SetContentVisible(childNode, parentNode, false, true, false);
            if (!AnimationVisible)
            {
                ChangeCenterNode(parentNode, childNode);
                return;
            }
            var toCenterInfo = GetCenterNodeChangedInfo(parentNode, childNode);
            var parentToChildBoard = (Storyboard)Resources["ParentToChildBoard"];
            ((ThicknessAnimation)parentToChildBoard.Children[0]).To = new Thickness(-ActualWidth, -ActualHeight, 0, 0);
            // Relies on the storyboard's DoubleAnimation order: the first animates the rotation,
            // the second the distance.
            var animations = parentToChildBoard.Children.OfType<DoubleAnimation>().ToList();
            // The rotation starts at the negated current layer angle so the turn continues from
            // where the layer is.
            animations[0].From = -NodeLayer.ContentRotateTransform.Angle;
            animations[0].To = toCenterInfo.rotation;
            // The distance runs from half the layer width to the distance of the new center
            // position from the control's origin.
            animations[1].From = NodeLayer.Width / 2;
            animations[1].To = toCenterInfo.distanceFromOldCenterPosition;
            parentToChildBoard.Begin();

        }

        /// <summary>
        /// Unlike ParentToChild, the center is swapped at once and the storyboard then plays the
        /// motion in reverse, ending at zero rotation and half the layer width.
        /// </summary>
        private void ChildToParent(MindlyNode childNode, MindlyNode parentNode)
        {
            ChangeCenterNode(childNode, parentNode);
            ParentContainer.Visibility = Visibility.Collapsed;
            SetContentVisible(parentNode, parentNode, false, false, false);

            var toCenterInfo = GetCenterNodeChangedInfo(parentNode, childNode);
            // A corner-mode parent ends at the corner margin; otherwise the layer returns to zero
            // margin.
            var thickness = (parentNode.AtCornerMode) ? _nodeLayerMargin : new Thickness();

            // With animation off, the parent container and add grid are shown again here.
            if (!AnimationVisible)
            {
                SetContentVisible(NodeLayer.CenterNode, null, true, false, true);
                return;
            }
            // Relies on the child order: thickness first, then rotation, then distance.
            var childTParentBoard = (Storyboard)Resources["ChildToParentBoard"];
            var thicknessAnimation = (ThicknessAnimation)childTParentBoard.Children[0];

            thicknessAnimation.From = new Thickness(-ActualWidth, -ActualHeight, 0, 0);
            thicknessAnimation.To = thickness;

            var degreeAnimation = (DoubleAnimation)childTParentBoard.Children[1];
            degreeAnimation.From = toCenterInfo.rotation;
            degreeAnimation.To = 0;

            var distanceAnimation = (DoubleAnimation)childTParentBoard.Children[2];
            distanceAnimation.From = toCenterInfo.distanceFromOldCenterPosition;
            distanceAnimation.To = NodeLayer.Width / 2;

            childTParentBoard.Begin();
        }

        /// <summary>
        /// Returns the rotation that turns the parent-to-child link onto the direction from the
        /// control's origin to the new center, and that new center's distance from the origin; e.g.
        /// a non-corner child in an 800 x 600 control gives a 500 distance.
        /// </summary>
        private (double rotation,double distanceFromOldCenterPosition) GetCenterNodeChangedInfo(MindlyNode parentNode,
            MindlyNode childNode)
        {
            var newCenterPosition = GetCenterNodePosition(childNode.AtCornerMode);
            // The child and parent are translated from their own layers into this control's
            // coordinates so the two points can be compared.
            var childPosition = NodeLayer.ChildNodeLayer.TranslatePoint(childNode.CenterPosition, this);
            var parentVisualPosition = NodeLayer.TranslatePoint(parentNode.CenterPosition, this);

            //符合链接方向的向量
            var visualLinkVector = childPosition - parentVisualPosition;

            var centerVector = newCenterPosition - new Point();

            // Vector.AngleBetween gives a signed angle in degrees, between -180 and 180.
            var visualUpRotation = Vector.AngleBetween(visualLinkVector, centerVector);

            // Offset by the negated current layer angle, matching the rotation the storyboards
            // start from.
            return (-NodeLayer.ContentRotateTransform.Angle + visualUpRotation, centerVector.Length);
        }


        /// <summary>
        /// parent is read only when lineVisible is true; callers that pass null also pass
        /// lineVisible false.
        /// </summary>
        private void SetContentVisible(MindlyNode child, MindlyNode parent, bool addVisible, bool lineVisible, bool parentVisible = true)
        {
            NodeLayer.AddGrid.Visibility = addVisible ? Visibility.Visible : Visibility.Collapsed;

            if (lineVisible)
            {
                NodeLayer.LinkLine.X1 = parent.CenterPosition.X;
                NodeLayer.LinkLine.Y1 = parent.CenterPosition.Y;
                NodeLayer.LinkLine.X2 = child.CenterPosition.X;
                NodeLayer.LinkLine.Y2 = child.CenterPosition.Y;

            }

            ParentContainer.Visibility = parentVisible ? Visibility.Visible : Visibility.Collapsed;
            NodeLayer.LinkLine.Visibility = lineVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Final step of every 2D center change, run directly or from a storyboard completion:
        /// restores the add grid and ParentContainer, hides the inner link line, then detaches and
        /// shrinks the old center.
        /// </summary>
        private void ChangeCenterNode(MindlyNode oldNode, MindlyNode newNode)
        {
            SetContentVisible(newNode, oldNode, true, false);

            RemoveParentVisualFromNode(oldNode);

            oldNode.SetNodeSize(NodeDatas.NormalNodeSize, true);

            // The old center's corner mode tells SwitchLayerToCorrectMode whether the layer must
            // be resized for the new center.
            SetNodelayerCenterNode(newNode, oldNode.AtCornerMode);


        }

        /// <summary>
        /// Works in both 2D and 3D; only the 2D path adjusts layer size and position. The center's
        /// own children marker is hidden.
        /// </summary>
        public void SetNodelayerCenterNode(MindlyNode mindlyNode, bool isOldNodeAtCornerMode = false)
        {
            mindlyNode.SetNodeSize(NodeDatas.CenterNodeSize, true);
            mindlyNode.SetChildrenFlagVisibility(Visibility.Collapsed);
            if (!IsAt3DMode)
            {
                SwitchLayerToCorrectMode(mindlyNode, isOldNodeAtCornerMode, mindlyNode.AtCornerMode);
                NodeLayer.CenterNode = mindlyNode;
            }
            else
            {
                _nodeLayer3D.CenterNode = mindlyNode;
            }

            SetMindlyNodeParentState(mindlyNode);
        }

        /// <summary>
        /// Takes the node's parent out of ParentContainer and restores its layout; a root node has
        /// nothing to remove.
        /// </summary>
        private void RemoveParentVisualFromNode(MindlyNode node)
        {
            if (node.ParentNode == null)
                return;
            var parent = (MindlyNode)node.ParentNode;
            ParentContainer.Children.Remove(parent);
            parent.SwitchToCorrectLayout(false);
        }

        /// <summary>
        /// Target position of the center in control coordinates; the corner case uses the same
        /// formula as UpdateLinkLine: layer top-left margin plus radius plus the corner offset.
        /// </summary>
        private Point GetCenterNodePosition(bool atCornerMode)
        {
            Point center = new Point(Width / 2, Height / 2);
            if (!atCornerMode) return center;
            double r = _nodeLayerSize.Width / 2;
            var center2d = new Point(_nodeLayerMargin.Left + r, _nodeLayerMargin.Top + r);
            return new Point(center2d.X + _centerPositionToCornerNode.X, center2d.Y + _centerPositionToCornerNode.Y);
        }

        /// <summary>
        /// Shows the center's parent in ParentContainer at that container's origin and hides the
        /// parent's children marker; for a root node only the link line is hidden.
        /// </summary>
        private void SetMindlyNodeParentState(MindlyNode node)
        {
            if (node.ParentNode == null)
            {
                LinkLine.Visibility = Visibility.Collapsed;
                return;
            }
            var parent = (MindlyNode)node.ParentNode;

            parent.SetNodeSize(NodeDatas.ParentNodeSize, false);

            parent.CenterPosition = new Point();
            ParentContainer.Children.Add(parent);
            parent.SetChildrenFlagVisibility(Visibility.Collapsed);
            parent.SwitchToCorrectLayout(true);
            
            UpdateLinkLine(node, Visibility.Visible);
        }

        /// <summary>
        /// Only the end point of LinkLine is moved, to where the center node appears; corner
        /// placement is used only in 2D.
        /// </summary>
        public void UpdateLinkLine(IMindlyNode node, Visibility visibility)
        {
            Point newCenterPosition;
            if (node.AtCornerMode && !IsAt3DMode)
            {
                double r = _nodeLayerSize.Width / 2;

                var center = new Point(_nodeLayerMargin.Left + r, _nodeLayerMargin.Top + r);
                newCenterPosition = new Point(center.X + _centerPositionToCornerNode.X, center.Y + _centerPositionToCornerNode.Y);
            }
            else
            {
                newCenterPosition = new Point(Width / 2, Height / 2);
            }

            LinkLine.X2 = newCenterPosition.X;
            LinkLine.Y2 = newCenterPosition.Y;

            // Visibility is assigned only when it differs from the current value.
            if (LinkLine.Visibility != visibility)
                LinkLine.Visibility = visibility;
        }

        /// <summary>
        /// Finishes the parent-to-child move with the nodes saved when the storyboard started.
        /// </summary>
        private void ParentToChildBoard_OnCompleted(object sender, EventArgs e)
        {
            ChangeCenterNode(oldNode2, newNode1);
        }

        /// <summary>
        /// The center was already swapped in ChildToParent; this only restores the add grid and
        /// ParentContainer.
        /// </summary>
        private void ChildToParentBoard_OnCompleted(object sender, EventArgs e)
        {
            SetContentVisible(NodeLayer.CenterNode, null, true, false, true);
        }

        /// <summary>
        /// Clicks on the parent shown in ParentContainer are raised again as NodeClickedEvent from
        /// that node, so NodeOnClick treats them as navigation back to it; clicks from other
        /// sources are ignored.
        /// </summary>
        private void ParentContainer_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            var node = (e.Source as MindlyNode);
            if (node != null)
            {
                node.RaiseEvent(new RoutedEventArgs(MindlyNode.NodeClickedEvent, node));
            }
        }
    }
}
