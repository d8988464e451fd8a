/*
 * Lays out a node's children in "corner mode": each child sits at a fixed angular gap from a start
 * vector around the layer centre, and only children inside a visible arc are placed in the child
 * layer. ToCornerModeLayout must run first, because it sets the gap and start vector that every
 * later angle test measures against. _visibleNodes mirrors the child layer's contents and is kept
 * in angle order. When a child is added, the visible nodes are re-spaced around it. During a drag
 * rotation, one node leaving the arc is dropped and one cyclic neighbour entering it is added at
 * the far end. Every layout change re-places the add buttons so one sits between each pair of
 * visible nodes, plus one at each end.
 */
using System.Windows;
using System.Windows.Controls;
using Sytazo.Paint.Framework;

namespace Sytazo.Mindly;

internal class CornerModeProcessor
{
    /// <summary>
    /// Half the gap between neighbours; used as slack at both arc ends and as the offset that puts
    /// add buttons midway between nodes.
    /// </summary>
    private double AngleThreshold => _gapAngle / 2;
    
    /// <summary>
    /// Visible children in increasing angle from _startVector. Index 0 is the first node in the
    /// arc. Nodes are added to and removed from this list together with ChildNodeLayer.Children.
    /// </summary>
    private List<IMindlyNode> _visibleNodes = new ();
    private readonly INodeLayer _theLayer;
    private double _gapAngle;
    /// <summary>
    /// Direction at which the visible arc begins, measured in _parent coordinates relative to the
    /// layer centre.
    /// </summary>
    private Vector _startVector;
    /// <summary>
    /// The element whose coordinate space is used for every angle measurement; child positions are
    /// translated into it first.
    /// </summary>
    private readonly FrameworkElement _parent;

    public CornerModeProcessor(INodeLayer layer, FrameworkElement parent)
    {
        _theLayer = layer;
        _parent = parent;
    }
    
    /// <summary>
    /// 切换到八角布局
    /// </summary>
    /// <param name="startVector"></param>
    /// <param name="gapAngle"></param>
    /// <param name="dependencyIndex"></param>
    public void ToCornerModeLayout(Vector startVector, double gapAngle, int dependencyIndex)
    {
        // If a saved ChildrenRotation exists, it overrides the dependency index: its start index
        // and start vector are used, and the visible angle shrinks by the angle between the new
        // and saved start vectors. Otherwise the layout starts two children before
        // dependencyIndex, wrapping cyclically; for example, with 8 children and dependencyIndex 1
        // it starts at 8 + (1 - 2) = 7.
        _gapAngle = gapAngle;
        _startVector = startVector;
        double visibleAngle = StandardData.CornerVisibleAngle;
        int count = _theLayer.CenterNode.ChildrenNodes.Count;
        var relativeVector = new Vector(startVector.X, startVector.Y);
        int realStartNodeIndex = dependencyIndex - 2 < 0 ? count + (dependencyIndex - 2) : dependencyIndex - 2 ;
        if (_theLayer.CenterNode.ChildrenRotation is not null)
        {
            var angle = Vector.AngleBetween(startVector, _theLayer.CenterNode.ChildrenRotation.StartVector);
            visibleAngle -= angle;
            realStartNodeIndex = _theLayer.CenterNode.ChildrenRotation.StartIndex;
            relativeVector = _theLayer.CenterNode.ChildrenRotation.StartVector;
        }
        // Normalised so the layout step can scale it to exactly the layer radius.
        relativeVector.Normalize();
        SwitchNodesToCornerModeLayout(relativeVector, gapAngle, visibleAngle, realStartNodeIndex);
        // Children were added in relative-index order, so the layer's child order is already the
        // angle order the visible list needs.
        _visibleNodes = _theLayer.ChildNodeLayer.Children.OfType<IMindlyNode>().ToList();
        UpdateAddButtonsLayout(_visibleNodes, _theLayer.AddButtonList);
    }

    /// <summary>
    /// 当八角布局下数据发生变化时，应该如何保证渲染正确，动画丝滑
    /// 这个地方需要按位置进行处理
    ///     在插入过程中，需要保证插入节点，在节点的左侧或右侧
    ///     此时，其他节点的无需变化
    /// </summary>
    /// <param name="centerNode"></param>
    /// <param name="changedNode"></param>
    /// <param name="index"> 在相对顺序中的下标 </param>
    public void UpdateLayoutWhenNodeChildrenChanged(IMindlyNode centerNode, IMindlyNode changedNode, int index)
    {
        // Nodes that are not children of centerNode are ignored. The new node keeps its position,
        // and each other visible node is moved to the new node's vector rotated by (its list index
        // minus the new node's index) times the gap. For example, with a 45 degree gap, the node
        // just before it goes to -45 degrees and the node two after goes to +90. This also keeps
        // them at the new node's distance from the centre.
        if (!centerNode.ChildrenNodes.Contains(changedNode))
        {
            return;
        }
        // 数据端的修改：把changedNode，插入到visibleNodes对应的位置中
        InsertNodeToVisibleNodes(_visibleNodes, changedNode);
        var changedVect = changedNode.CenterPosition - _theLayer.CenterPoint;

        // 根据这个插入的位置，调整其他节点的变化
        // 首先确定插入点的角度
        var changedNodeIndex = _visibleNodes.IndexOf(changedNode);
        var pendingChangedElements = new List<(IMindlyNode, Point)>();
        for (int i = 0; i < _visibleNodes.Count; i++)
        {
            // 当前节点和插入节点之间的差值
            var diffAngle = Math.Abs((i - changedNodeIndex) * _gapAngle);
            // 当前节点的目标位置
            var nodePosition = (changedVect.GetRotateVector(i < changedNodeIndex ? -diffAngle : diffAngle))
                               + _theLayer.CenterPoint;

            if (i == changedNodeIndex)
            {
                continue;
            }
            pendingChangedElements.Add((_visibleNodes[i], nodePosition));
        }

        // Nodes whose target falls outside the arc are removed here, so _visibleNodes may be
        // shorter afterwards.
        SetNodeLayoutByPositionInfo(pendingChangedElements);
        // The add buttons start from the target of the first node still visible after the move.
        var firstRemaining = _visibleNodes[0];
        // Targets are used instead of current positions because the moves are still animating.
        var startVector = firstRemaining == changedNode
            ? changedVect
            : pendingChangedElements.First(e => e.Item1 == firstRemaining).Item2 - _theLayer.CenterPoint;

        UpdateAddButtonsLayout(_visibleNodes, _theLayer.AddButtonList, startVector);
    }

    /// <summary>
    /// Returns the first visible node's child index and its vector from the centre, in _parent
    /// coordinates. ToCornerModeLayout reads this shape back from CenterNode.ChildrenRotation.
    /// Needs at least one visible node.
    /// </summary>
    public ChildrenRotation GetChildrenRotation()
    {
        var node = _visibleNodes[0];
        int startIndex = _theLayer.CenterNode.ChildrenNodes.IndexOf(node);
        var centerPosition = _theLayer.ChildNodeLayer.TranslatePoint((node.CenterPosition), _parent);
        
        return new ChildrenRotation
        {
            StartIndex = startIndex,
            StartVector = centerPosition - _theLayer.CenterPoint,
        };
    }

    /// <summary>
    /// 按目标位置以动画移动节点，目标位置超出可视范围的节点将从可视节点中移除
    /// </summary>
    private void SetNodeLayoutByPositionInfo(List<(IMindlyNode, Point)> positionInfo)
    {
        // Targets are translated into _parent space before measuring the angle against
        // _startVector. The accepted range is from -AngleThreshold to CornerVisibleAngle +
        // AngleThreshold. Nodes outside it leave both the list and the layer, but the animation
        // call still runs for every entry.
        foreach (var info in positionInfo)
        {
            var (node, position) = info;
            var id = _theLayer.ChildNodeLayer.TranslatePoint((position), _parent) - _theLayer.CenterPoint;
            double angle = Vector.AngleBetween(_startVector, id);
            if (angle < -AngleThreshold
                || angle > StandardData.CornerVisibleAngle + AngleThreshold)
            {
                _visibleNodes.Remove(node);
                _theLayer.ChildNodeLayer.Children.Remove((FrameworkElement) node);
            }
            
            node.SetCenterPositionWithAnimation(position, _theLayer.CenterPoint);
        }
    }
    
    /// <summary>
    /// The node goes before the first visible node whose angle is strictly greater than its own, so
    /// it lands after any node with an equal angle. If no node is greater, it is appended.
    /// </summary>
    private void InsertNodeToVisibleNodes(List<IMindlyNode> visibleNodes, IMindlyNode addedNode)
    {
        var nodeVect = GetNodePositionVector(addedNode);
        double changedNodeAngle = Vector.AngleBetween(_startVector, nodeVect);

        for (int i = 0; i < visibleNodes.Count; i++)
        {
            var tempNodeVect = GetNodePositionVector(visibleNodes[i]);
            var tempNodeAngle = Vector.AngleBetween(_startVector, tempNodeVect);
            if (tempNodeAngle > changedNodeAngle)
            {
                visibleNodes.Insert(i, addedNode);
                return;
            }
        }

        visibleNodes.Add(addedNode);
    }

    /// <summary>
    /// A positive angle takes the clockwise path; zero or a negative angle takes the
    /// counterclockwise path. At most one node is removed and one added per call, which relies on
    /// the caller limiting each step.
    /// </summary>
    public void UpdateLayoutWhenRotate(double rotatedAngle)
    {
        if (_visibleNodes.Count == 0)
        {
            throw new InvalidOperationException("显示节点的数据状态异常");
        }

        var firstVisibleNode = _visibleNodes.First();
        var lastVisibleNode = _visibleNodes.Last();
        
        if (rotatedAngle > 0)
        {
            UpdateLayoutWithClockwise(firstVisibleNode, lastVisibleNode);
            return;
        }
        UpdateLayoutWithCounterclockwise(firstVisibleNode, lastVisibleNode);
    }

    /// <summary>
    /// 顺时针转动的情况下
    ///   如果右侧的末尾节点超出了可视范围，那么移除该节点
    ///   如果左侧的首个节点进入了可视范围，那么在左侧插入它的前一个节点
    /// </summary>
    /// <param name="firstVisibleNode"></param>
    /// <param name="lastVisibleNode"></param>
    private void UpdateLayoutWithClockwise(IMindlyNode firstVisibleNode, IMindlyNode lastVisibleNode)
    {
        // The first node's angle is read before any removal. If the last node has reached the far
        // limit, it is dropped. If the first node has come past -AngleThreshold, the previous
        // sibling (index 0 wraps to the last child) is placed one gap before it. The new node uses
        // the same vector length as the first node and is translated back into child-layer
        // coordinates. Nothing is added if that sibling is already visible, which happens when
        // every child fits in the arc.
        var firstPositionVector = GetNodePositionVector(firstVisibleNode);
        var firstAngle = Vector.AngleBetween(_startVector, firstPositionVector);

        var lastPositionVector = GetNodePositionVector(lastVisibleNode);
        if (Vector.AngleBetween(_startVector, lastPositionVector) >= StandardData.CornerVisibleAngle + AngleThreshold)
        {
            _visibleNodes.Remove(lastVisibleNode);
            _theLayer.ChildNodeLayer.Children.Remove((FrameworkElement) lastVisibleNode);
        }
        
        // 从避免出现当首末元素的重叠的情况的角度出发，将数据监测与渲染放到两个不同的逻辑中
        if (firstAngle > -AngleThreshold)
        {
            // 找到左侧的第一个节点
            int startIndex = _theLayer.CenterNode.ChildrenNodes.IndexOf(firstVisibleNode);
            startIndex = startIndex == 0 ? _theLayer.CenterNode.ChildrenNodes.Count - 1 : startIndex - 1;
            var newNode = _theLayer.CenterNode.ChildrenNodes[startIndex];
            if (_visibleNodes.Contains(newNode))
            {
                return;
            }

            var addDistance = Sytazo.Paint.Framework.ShapeElementHelper.GetRotateVector(firstPositionVector, -_gapAngle) + _theLayer.CenterPoint;
            addDistance = _parent.TranslatePoint((addDistance), _theLayer.ChildNodeLayer);
            
            newNode.CenterPosition = addDistance;
            _theLayer.ChildNodeLayer.Children.Add((FrameworkElement) newNode);
            _visibleNodes.Insert(0, newNode);

            UpdateAddButtonsLayout(_visibleNodes, _theLayer.AddButtonList);
        }
    }
    
    /// <summary>
    /// Mirror of the clockwise case. The first node is dropped once it passes -AngleThreshold.
    /// While the last node is still more than half a gap short of the arc end, the next sibling
    /// (the last child wraps to 0) is appended one gap after it.
    /// </summary>
    private void UpdateLayoutWithCounterclockwise(IMindlyNode firstVisibleNode, IMindlyNode lastVisibleNode)
    {
        var firstPositionVector = GetNodePositionVector(firstVisibleNode);
        var firstAngle = Vector.AngleBetween(_startVector, firstPositionVector);

        var lastPositionVector = GetNodePositionVector(lastVisibleNode);
        var lastAngle = Vector.AngleBetween(_startVector, lastPositionVector);
        
        if (firstAngle < -AngleThreshold)
        {
            _visibleNodes.Remove(firstVisibleNode);
            _theLayer.ChildNodeLayer.Children.Remove((FrameworkElement) firstVisibleNode);
        }
        
        if (lastAngle < StandardData.CornerVisibleAngle - AngleThreshold)
        {
            // 找到右侧的第一个节点
            int endIndex = _theLayer.CenterNode.ChildrenNodes.IndexOf(lastVisibleNode);
            endIndex = endIndex == _theLayer.CenterNode.ChildrenNodes.Count - 1 ? 0 : endIndex + 1;
            var newNode = _theLayer.CenterNode.ChildrenNodes[endIndex];
            if (_visibleNodes.Contains(newNode))
            {
                return;
            }

            var addDistance = Sytazo.Paint.Framework.ShapeElementHelper.GetRotateVector(lastPositionVector, _gapAngle) + _theLayer.CenterPoint;
            addDistance = _parent.TranslatePoint((addDistance), _theLayer.ChildNodeLayer);
            
            newNode.CenterPosition = addDistance;
            _visibleNodes.Add(newNode);
            _theLayer.ChildNodeLayer.Children.Add((FrameworkElement) newNode);

            UpdateAddButtonsLayout(_visibleNodes, _theLayer.AddButtonList);
        }
    }
    
    /// <summary>
    /// 计算节点对应于中心的位置向量
    /// </summary>
    /// <param name="node"></param>
    /// <returns></returns>
    private Vector GetNodePositionVector(IMindlyNode node)
    {
        // CenterPosition is in child-layer coordinates, so it is translated into _parent space
        // before the centre is subtracted.
        return (_theLayer.ChildNodeLayer.TranslatePoint((node.CenterPosition), _parent) - _theLayer.CenterPoint);
    }

    /// <summary>
    /// 将原有的布局切换为八角布局
    /// </summary>
    private void SwitchNodesToCornerModeLayout(Vector vector, double perAngle, double visibleAngle, int startIndex)
    {
        // Every child gets the shared counter-rotation transform, including children that stay
        // hidden. A child is placed only if its angle is at most visibleAngle. For example, with a
        // 45 degree step and a 180 degree visible angle, relative indices 0 to 4 are shown.
        _theLayer.ChildNodeLayer.Children.Clear();
        int count = _theLayer.CenterNode.ChildrenNodes.Count;
        
        for (int relativeIndex = 0; relativeIndex < count; relativeIndex++)
        {
            var index = (relativeIndex + startIndex) % _theLayer.CenterNode.ChildrenNodes.Count;
            var child = _theLayer.CenterNode.ChildrenNodes[index];
            double angle = perAngle * relativeIndex;
            var uiChild = (FrameworkElement) child;
            uiChild.RenderTransform = _theLayer.ContentRotateTransform;
            child.SetChildrenFlagVisibility();
            if (angle <= visibleAngle)
            {
                // The direction is rotated and scaled to the layer radius around CenterPoint.
                var pos = ShapeElementHelper.GetRotateVector(vector, angle) * _theLayer.Radius + _theLayer.CenterPoint;
                child.CenterPosition = pos;

                _theLayer.ChildNodeLayer.Children.Add(uiChild);
            }
        }
    }
    
    /// <summary>
    /// Buttons start half a gap before the first node and advance one gap each; there is one more
    /// button than there are visible nodes. For example, nodes at 0, 45 and 90 degrees with a 45
    /// degree gap get buttons at -22.5, 22.5, 67.5 and 112.5 degrees. Without startVector, at least
    /// one visible node is required.
    /// </summary>
    private void UpdateAddButtonsLayout(List<IMindlyNode> visibleNodes, 
        List<Button> addButtons,
        Vector? startVector = null)
    {
        var vect = startVector ?? visibleNodes[0].CenterPosition - _theLayer.CenterPoint;
        vect = vect.GetRotateVector(-AngleThreshold);
        // The panel is emptied before the same button instances are added again.
        _theLayer.ButtonLayer.Children.Clear(); 
        int count = visibleNodes.Count + 1;
        if (addButtons.Count < count)
        {
            // CreateButtonByCount appends to the list it is given, so the layer's own button list
            // grows and keeps the new buttons.
            addButtons = _theLayer.CreateButtonByCount(addButtons, count);
        }

        for (int i = 0; i < count; i++)
        {
            _theLayer.AddButtonToVisualTree(addButtons[i], _gapAngle * i, _theLayer.Radius, _theLayer.CenterPoint, vect);
        }
    }
}
