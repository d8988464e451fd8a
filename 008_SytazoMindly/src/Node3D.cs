/*
 * Grid that places a center node at its own middle and the center's direct children around it on
 * an ellipse 600 wide and 200 high. Assigning CenterNode clears the grid and rebuilds the whole
 * layout, writing each node's CenterPosition.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace Sytazo.Mindly;

/// <summary>
/// 3D中的脑图节点
/// </summary>
internal class Node3D : Grid

{
    private MindlyNode mindlyNode;

    private Size size = new Size(600, 200);
 
    public MindlyNode CenterNode
    {
        get => mindlyNode;
        set
        {
            mindlyNode = value;
            UpdateNodeLayout( value);
        }
    }

    /// <summary>
    /// 根据中心点和第一层子节点,结合椭圆方程进行布局
    /// </summary>
    /// <param name="centerNode"></param>
    private void UpdateNodeLayout( MindlyNode centerNode)
    {
        Children.Clear();
        var longAxis = size.Width / 2;
        var shortAxis = size.Height / 2;
        var center = new Point(Width / 2, Height / 2);
        centerNode.CenterPosition = center;
        CenterNode.SetNodeSize(NodeDatas.CenterNodeSize, true);
        AddMindlyNodeToGrid(centerNode);
        // For the 600x200 ellipse, a = 300 and b = 100, so e = sqrt(8/9), about 0.943.
        var eccentricity = Math.Sqrt(1 - (shortAxis * shortAxis) / (longAxis * longAxis));
        var startVector = new Vector(0, 1d);
        var count = centerNode.ChildrenNodes.Count;
        // With no children the angle is infinite, but the loop does not run.
        var angle = 360d / count;
        for (int i = 0; i < count; i++)
        {
            var vector = Paint.Framework.ShapeElementHelper.GetRotateVector(startVector, angle * i + 90);
            var cosValue = Math.Cos(angle * i / 180 * Math.PI);
            // Polar form of the ellipse from its center: at cos = ±1 the radius is 100/(1/3) =
            // 300, and at cos = 0 it is 100.
            var radius = shortAxis / Math.Sqrt(1 - eccentricity * eccentricity * cosValue * cosValue);
            centerNode.ChildrenNodes[i].CenterPosition = center + vector * radius;
            AddMindlyNodeToGrid((MindlyNode)centerNode.ChildrenNodes[i]);
        }
    }

    private void UpdateZIndex( MindlyNode node)
    {
    }

    private void AddMindlyNodeToGrid(MindlyNode node)
    {
        node.HorizontalAlignment = HorizontalAlignment.Left;
        node.VerticalAlignment = VerticalAlignment.Top;
        Children.Add(node);
    }
    

}
