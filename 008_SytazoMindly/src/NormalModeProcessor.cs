/*
 * Lays a center node's children out evenly on a circle around the layer's center point and places
 * add buttons around them, with all shared state kept in the INodeLayer. ToNormalModeLayout moves
 * the node to the center, clears the child layer and re-adds the children starting from the node's
 * stored rotation. It then places the buttons relative to the first child's new direction.
 * UpdateLayoutWhenNodeChildrenChanged re-spaces existing children around one changed child and
 * repositions the buttons. GetChildrenRotation reads back the first child's direction so it can be
 * stored as a ChildrenRotation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Sytazo.Paint.Framework;

namespace Sytazo.Mindly
{
    internal class NormalModeProcessor
    {
        private readonly INodeLayer nodeLayer;
        private readonly FrameworkElement parentElement;

        public NormalModeProcessor(INodeLayer layer, FrameworkElement parent)
        {
            this.nodeLayer = layer;
            this.parentElement = parent;
        }

        public void ToNormalModeLayout(IMindlyNode node)
        {
            node.CenterPosition = this.nodeLayer.CenterPoint;
            // Children must be placed first, because the button start vector below is read from
            // the first child's new position.
            this.SwitchNodesToNormalModeLayout(node, node.ChildrenNodes);
            var startVector = NodeDatas.InitializeVector;
            if (node.ChildrenNodes.Count > 0)
            {
                startVector = node.ChildrenNodes[0].CenterPosition - this.nodeLayer.CenterPoint;
            }

            this.UpdateAddButtonByNode(node, startVector, this.nodeLayer.Radius, this.nodeLayer.CenterPoint, nodeLayer.AddButtonList);
        }

        /// <summary>
        /// Requires CenterNode to have at least one child, since index 0 is read without a check.
        /// </summary>
        public ChildrenRotation GetChildrenRotation()
        {
            var p = this.nodeLayer.CenterNode.ChildrenNodes[0].CenterPosition;
            // The position is translated from ChildNodeLayer into parentElement coordinates before
            // the center point is subtracted, so any transform on the layer is included.
            var np = this.nodeLayer.ChildNodeLayer.TranslatePoint(p, this.parentElement);
            return new ChildrenRotation() { StartIndex = 0, StartVector = np - this.nodeLayer.CenterPoint };
        }

        private void SwitchNodesToNormalModeLayout(IMindlyNode node, IList<IMindlyNode> childrenNodes)
        {
            // Clearing first keeps children from an earlier layout from staying in the layer.
            this.nodeLayer.ChildNodeLayer.Children.Clear();
            this.AddChildrenNodeToVisualTree(childrenNodes, nodeLayer.Radius, this.nodeLayer.CenterPoint, node.ChildrenRotation);
        }

        /// <summary>
        /// 根据父节点，放置节点
        /// </summary>
        /// <param name="nodes"></param>
        /// <param name="radius"></param>
        /// <param name="centerPoint"></param>
        /// <param name="rotation">起始旋转，用做计算子元素位置的参考</param>
        private void AddChildrenNodeToVisualTree(IEnumerable<IMindlyNode> nodes, double radius, Point centerPoint, ChildrenRotation rotation)
        {
            if (nodes == null)
            {
                throw new ArgumentNullException(nameof(nodes));
            }

            // OfType drops anything that is not a MindlyNode, so only those are spaced and added;
            // an empty result adds nothing.
            var mindMapNodes = nodes.OfType<MindlyNode>().ToList();
            if (!mindMapNodes.Any())
            {
                return;
            }

            // For example, 3 children give 120, so they sit at 0, 120 and 240 degrees from
            // startVector.
            var avrAngle = 360.0 / mindMapNodes.Count;
            var startVector = rotation != null
                ? ShapeElementHelper.GetRotateVector(rotation.StartVector, this.nodeLayer.ContentRotateTransform.Angle)
                : NodeDatas.InitializeVector; //第一个子元素的向量，这个向量不断旋转就能得到各个子元素的向量
            // Normalizing makes radius * v land exactly radius away from the center, e.g. radius
            // 100 from (200,200) along (1,0) gives (300,200).
            startVector.Normalize();
            for (var i = 0; i < mindMapNodes.Count; i++)
            {
                var currentAngle = avrAngle * i;
                var v = ShapeElementHelper.GetRotateVector(startVector, currentAngle);
                var vNew = centerPoint + radius * v;
                mindMapNodes[i].CenterPosition = vNew;
                // Every child gets the same ContentRotateTransform instance.
                mindMapNodes[i].RenderTransform = this.nodeLayer.ContentRotateTransform;
                this.nodeLayer.ChildNodeLayer.Children.Add(mindMapNodes[i]);
                mindMapNodes[i].SetChildrenFlagVisibility();
            }
        }

        private void UpdateAddButtonByNode(IMindlyNode node, Vector startVector, double radius, Point centerPoint, List<Button> addButtons)
        {
            var nodeChildrenCount = node.ChildrenNodes.Count;
            // A node with no children still gets 4 buttons, spaced 90 degrees apart starting on
            // startVector.
            var childrenCount = nodeChildrenCount == 0 ? 4 : nodeChildrenCount;

            this.nodeLayer.ButtonLayer.Children.Clear();

            // The list returned by CreateButtonByCount is the one used for the rest of this call.
            if (addButtons.Count < childrenCount)
            {
                addButtons = this.nodeLayer.CreateButtonByCount(addButtons, childrenCount);
            }

            if (nodeChildrenCount == 0)
            {
                for (int i = 0; i < childrenCount; i++)
                {
                    this.nodeLayer.AddButtonToVisualTree(addButtons[i], 90 * i, radius, centerPoint, startVector);
                }
            }
            else
            {
                var avrAngle = 360.0 / childrenCount;
                // Half-spacing puts each button between two neighbors: 3 children give 60, 180 and
                // 300 degrees.
                var offsetAngle = avrAngle / 2.0;
                for (int i = 0; i < childrenCount; i++)
                {
                    this.nodeLayer.AddButtonToVisualTree(addButtons[i], offsetAngle + avrAngle * i, radius, centerPoint, startVector);
                }
            }
        }

        /// <summary>
        /// 此方法用于在节点的子节点变化的时候，节点重新排序所有子元素，并重布局
        /// </summary>
        public void UpdateLayoutWhenNodeChildrenChanged(MindlyNode centerNode, MindlyNode changedNode, int childIndex)
        {
            var childCount = centerNode.ChildrenNodes.Count;
            var centerPoint = this.nodeLayer.CenterPoint;
            //所有节点位置链式更新
            var startVector = NodeDatas.InitializeVector;
            // If changedNode is not a child, no child moves and the buttons use InitializeVector.
            if (centerNode.ChildrenNodes.Contains(changedNode))
            {
                // v is not normalized, so every other child ends up at the changed node's distance
                // from the center.
                var v = changedNode.CenterPosition - centerPoint;
                var sumAngle = 360.0 / childCount;
                // When the child count equals CornerThreshold, positions are set directly;
                // otherwise they animate around the center point.
                var hasAni = !(centerNode.ChildrenNodes.Count == NodeDatas.CornerThreshold);
                for (var i = 0; i < childCount; i++)
                {
                    // Example with 4 children and childIndex 2: child 0 turns by -180, child 1 by
                    // -90 and child 3 by +90 from the changed node's vector. The changed node
                    // itself stays put.
                    var angle = Math.Abs(i - childIndex) * sumAngle;
                    var v2 = ShapeElementHelper.GetRotateVector(v, i < childIndex ? -angle : angle);
                    if (i == 0)
                    {
                        // The vector of child 0 becomes the start vector for button placement.
                        startVector = v2;
                    }

                    if (i != childIndex)
                    {
                        var v3 = v2 + centerPoint;
                        if (!hasAni)
                        {
                            centerNode.ChildrenNodes[i].CenterPosition = v3;
                        }
                        else
                        {
                            centerNode.ChildrenNodes[i].SetCenterPositionWithAnimation(v3, centerPoint);
                        }
                    }
                }
            }

            this.UpdateAddButtonByNode(centerNode, startVector, this.nodeLayer.Radius, this.nodeLayer.CenterPoint, this.nodeLayer.AddButtonList);
        }
    }
}
