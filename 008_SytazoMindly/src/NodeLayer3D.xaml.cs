/*
 * Shows the current center node in a Helix viewport as a radius-6 disc at the origin. Each direct
 * child becomes a radius-2 disc 14 units away in the XY plane, joined to the center by a gray
 * line. Assigning CenterNode tears down the previous discs and lines, rebuilds them and resets the
 * camera, and each camera rotation turns every disc in Node3DList toward the viewer. A mouse
 * release close to its press counts as a click: a hit on a media disc opens that media, and
 * otherwise a non-center node with children raises NodeClickedEvent.
 */
using HelixToolkit.Wpf;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Media3D;
using System.Windows.Input;

namespace Sytazo.Mindly;

public partial class NodeLayer3D : UserControl
{
    private MindlyNode centerNode;
    private Point start = new Point();

    /// <summary>
    /// 中心节点,当切换中心点时，父元素会自动更新
    /// </summary>
    public MindlyNode CenterNode
    {
        get => centerNode;
        set
        {
            // Reassigning the same node is ignored; while no node is set, every assignment, null
            // included, runs the rebuild.
            if (centerNode != null && centerNode.Equals(value))
            {
                return;
            }

            var oldValue = centerNode;
            centerNode = value;
            OnCenterNodeChanged(oldValue, value);

        }
    }


    /// <summary>
    /// Discs that must be turned toward the camera; cleared and refilled together with the viewport
    /// children.
    /// </summary>
    private readonly List<MindlyNode3D> Node3DList = new List<MindlyNode3D>();

    public NodeLayer3D()
    {
        InitializeComponent();
    }

    /// <summary>
    /// 切换中心节点时清空3D视图,有新的中心节点时重新添加
    /// </summary>
    /// <param name="oldNode"></param>
    /// <param name="newNode"></param>
    private void OnCenterNodeChanged(MindlyNode oldNode, MindlyNode newNode)
    {
        Node3DList.Clear();
        //添加之前照片墙引用删除 
        foreach (var v3d in this.LayerViewport3D.Children.OfType<MindlyNode3D>().ToList())
        {
            v3d.ClearContent();
            this.LayerViewport3D.Children.Remove(v3d);
        }

        // Both loops remove items from a ToList snapshot, because Children changes inside the
        // loop.
        foreach (var line in this.LayerViewport3D.Children.OfType<LinesVisual3D>().ToList())
        {

            this.LayerViewport3D.Children.Remove(line);
        }



        // A null node leaves the viewport empty.
        if (newNode == null)
        {
            return;
        }

        AddNodeToVisual(newNode);
        SetCameraPosition();
    }

    /// <summary>
    /// 将节点添加到3D视图上
    /// </summary>
    private void AddNodeToVisual(MindlyNode centerNode)
    {
        var point = new Point3D(0, 0, 0);
        AddMindlyNodeTo3DView(centerNode, point, 6);//添加中心节点
        if (!centerNode.ChildrenNodes.Any())
        {
            return;
        }
        //本级节点
        var angle = 360d/centerNode.ChildrenNodes.Count;
        var startVector = new Vector(0, 1);
        for (int i = 0; i < centerNode.ChildrenNodes.Count; i++)
        {
            var node = (MindlyNode)centerNode.ChildrenNodes[i];
            var vector = Paint.Framework.ShapeElementHelper.GetRotateVector(startVector, angle * i);
            var childPoint = new Point(point.X, point.Y) + vector * 14;
            AddMindlyNodeTo3DView(node, new Point3D(childPoint.X, childPoint.Y, point.Z), 2);
            AddLine(point, new Point3D(childPoint.X, childPoint.Y, point.Z));
        }
    }

    private void AddMindlyNodeTo3DView(MindlyNode node, Point3D position, double radius)
    {
        // Radius is set after the constructor has fixed Node and Position, so the tessellation it
        // triggers can read them.
        var node3d = new MindlyNode3D(node,position)
        {
            Radius = radius

        };
        LayerViewport3D.Children.Add(node3d);
        Node3DList.Add(node3d);
    }

    private void AddLine(Point3D p1, Point3D p2)
    {
        LinesVisual3D lines = new LinesVisual3D
        {
            Points = new Point3DCollection { p1, p2 },
            Color = System.Windows.Media.Colors.Gray, // Set desired color
            Thickness = 1 // Set desired thickness
        };
        LayerViewport3D.Children.Add(lines);
    }

    private void LayerViewport3D_OnTemplateApplyed(object sender, EventArgs e)
    {
        // Left-drag rotates around the origin, the viewport may draw outside its bounds, and each
        // camera rotation re-orients the discs.
        LayerViewport3D.RotateAroundOrigin = true;
        LayerViewport3D.CameraController.RotateWithZAxis = true;
        LayerViewport3D.RotateGesture = new MouseGesture(MouseAction.LeftClick);
        LayerViewport3D.Viewport.ClipToBounds = false;
        LayerViewport3D.CameraController.Rotating += CameraController_Rotating;
        SetCameraPosition();
    }

    /// <summary>
    /// 设置摄像头方位,以z轴为方向,近似于用户的y轴,以y轴为方向,近似于用户的x轴
    /// </summary>
    public void SetCameraPosition()
    {
        // There is no controller before the template is applied; the template handler calls this
        // again afterwards.
        if (LayerViewport3D.CameraController == null)
        {
            return;
        }
        // Fixed camera aimed at the origin; the discs are re-oriented at once because the look
        // direction changed.
        LayerViewport3D.CameraController.CameraPosition = new Point3D(8, 35, 3);
        var lookDirection = new Point3D(0, 0, 0) - LayerViewport3D.CameraController.CameraPosition;
        LayerViewport3D.CameraController.CameraLookDirection = lookDirection;
  
        UpdateNode3DRotation();
    }

    private void UpdateNode3DRotation()
    {
        var lookDirection = LayerViewport3D.CameraController.CameraLookDirection;
        Node3DList.ForEach(x =>
            {
                x.UpdateMindlyNodeTransformByCameraPostion(lookDirection);
            }
        );
    }

    private void CameraController_Rotating(object sender, EventArgs e)
    {
        UpdateNode3DRotation();
    }

    private void LayerViewport3D_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
    {
        //记录鼠标按下时的位置
        start = e.GetPosition(this);
    }

    private void LayerViewport3D_OnMouseUp(object sender, MouseButtonEventArgs e)
    {
        //如果鼠标相对位置大于阈值,则着写为拖拽视图,不响应鼠标点击
        var end = e.GetPosition(this);
        var distance = start - end;
        // Movement whose squared length is above 10, about 3.2 pixels, counts as a drag; e.g.
        // moving by (3,2) gives 13 and is not treated as a click.
        if (distance.LengthSquared > 10)
        {
            return;
        }




        var point = e.GetPosition(this.LayerViewport3D);
        var visual = LayerViewport3D.FindNearestVisual(point);
        if (visual == null)
        {
            return;
        }

        if (visual is not MindlyNode3D)
        {
            return;
        }

        var node3D = visual as MindlyNode3D;
        var target = node3D.Node;
        if (target.Medias.Count > 0)
        {
            var hitCenter3D = this.LayerViewport3D.FindNearestPoint(point);
            var transform = node3D.TransformToAncestor(this.LayerViewport3D);
            if (hitCenter3D.HasValue && transform != null)
            {
                for (int i = 0; i < node3D.MediaItems.Count; i++)
                {
                    // Each media center and a point one radius along X are projected to 2D, and
                    // the first media whose projected center is closer to the release point than
                    // that projected radius is opened.
                    var (item, radius) = node3D.MediaItems[i];
                    var p = transform.Transform(item);
                    var radiusLength =
                        (transform.Transform(new Point3D(item.X + radius, item.Y, item.Z)) - p).Length;
                    var distanceLength = (p - end).Length;
                    if (distanceLength < radiusLength)
                    {
                        
                        target.Medias[i].DisplayMedia();
                        return;
                    }
                }
            }
        }

        //如果是中心节点,则不响应
        if (Equals(target, CenterNode))
        {
            return;
        }

        //叶子节点不可切换为中心节点
        if (target.ChildrenNodes.Count < 1)
        {
            return;
        }

        //触发为中心节点的事件
        var args = new RoutedEventArgs(MindlyNode.NodeClickedEvent, target);
        RaiseEvent(args);
    }
}
