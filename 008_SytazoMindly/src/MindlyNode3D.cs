/*
 * Renders a mind-map node as a flat textured disc in 3D, using a VisualBrush over the 2D
 * MindlyNode as its material. Tessellate fans triangles from the center to Theta rim points and
 * maps each rim point to UVs taken from the node's corrected bounds. Each media item gets a
 * 0.5-radius disc beside the main one, textured from its own area of the same node, and its center
 * is recorded in MediaItems for hit testing. Tessellate must run with a usable Radius before the
 * camera method, because the normal is read from the stored rim points.
 */
using HelixToolkit.Wpf;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;
using Sytazo.Paint.Framework;

namespace Sytazo.Mindly
{
    /// <summary>
    /// 3D空间中以圆面显示的脑图节点
    /// </summary>
    internal class MindlyNode3D : MeshElement3D
    {
        /// <summary>
        /// 材质
        /// </summary>
        private readonly VisualBrush visualBrush;

        /// <summary>
        /// 节点半径
        /// </summary>
        public static readonly DependencyProperty RadiusProperty =
            DependencyProperty.Register("Radius", typeof(double), typeof(MindlyNode3D), new PropertyMetadata(0.0, GeometryChanged));

        /// <summary>
        /// Changing Radius rebuilds the mesh through the GeometryChanged callback registered above;
        /// values below 0.001 produce no geometry.
        /// </summary>
        public double Radius
        {
            get { return (double)GetValue(RadiusProperty); }
            set { SetValue(RadiusProperty, value); }
        }

        /// <summary>
        /// Center and radius of each media disc in model coordinates, refilled on every
        /// tessellation; entry i matches Node.Medias[i], which NodeLayer3D relies on when mapping a
        /// click to a media item.
        /// </summary>
        public List<(Point3D, double)> MediaItems = new List<(Point3D, double)>();
    
        /// <summary>
        /// 节点数据
        /// </summary>
        public MindlyNode Node { get; }
        
        /// <summary>
        /// 中心点在三维空间上的位置
        /// </summary>
        public Point3D Position { get;  }

        /// <summary>
        /// 圆形顶点数据
        /// </summary>
        private List<Point3D> points = new List<Point3D>();

        /// <summary>
        /// UV坐标
        /// </summary>
        private List<Point> uvs = new List<Point>();

        /// <summary>
        /// 圆上顶点的个数
        /// </summary>
        private int theta = 40;
        /// <summary>
        /// Position is fixed here, before any Radius is set, because Tessellate reads it.
        /// </summary>
        public MindlyNode3D(MindlyNode node, Point3D centerPoint)
        {
            Position = centerPoint;
            visualBrush = new VisualBrush(node);
            Node = node;
            this.Material = new DiffuseMaterial(visualBrush);
        }

        public void ClearContent()
        {
            visualBrush.Visual = null;
        }


        protected override MeshGeometry3D Tessellate()
        {
            if (Radius<0.001)
            {
                return null;
            }

            MediaItems.Clear();
            var builder = new HelixToolkit.Wpf.MeshBuilder();
            // Rim points are kept in the field because GetNormalVector later builds the normal
            // from points[0] and points[1].
            this.points = GetEllipsePoints(Position, Radius);
            //获取目标节点左上角和中心点的差值
            var correctBounds = Node.GetNodeCorrectSize();
            // Node middle shifted by the corrected bounds' top-left, giving the texture center in
            // brush space; dividing by the bounds size then normalizes it to UV units.
            var center = new Point(Node.Width / 2 - correctBounds.Left, Node.Height / 2 - correctBounds.Top);
            this.uvs = GetEllipsePoints(center, Node.Width/2, correctBounds.Size);

            CreateEllipseSurface(builder, points, uvs, Position, new Point(center.X / correctBounds.Width, center.Y / correctBounds.Height));
            //添加媒体
            if (Node.Medias.Count > 0)
            {
                //取随水平线向下旋转
               
                var startVector = new Vector(-1, 0);
                startVector *= Radius + 0.7; //与中心节点表面做偏移
                // Media discs sit 30 degrees apart, and the start is shifted back by half the
                // spread so they are centered on the start direction: with 3 media they get -30, 0
                // and 30. With Radius 2 each center lies 2.7 from Position.
                double startAngle =  -30 * (Node.Medias.Count - 1) / 2d;//设置为半个间隔
                startVector = Paint.Framework.ShapeElementHelper.GetRotateVector(startVector, startAngle);
                for (int i = 0; i < Node.Medias.Count; i++)
                {
                    var mediaItem = Node.Medias[i];
                    //计算media的位置
                    var vector = Paint.Framework.ShapeElementHelper.GetRotateVector(startVector, 30 * i);
                    // The 2D offset is laid on X and Z with Y kept, putting each media disc in the
                    // main disc's XZ plane.
                    var center3d = new Point3D(Position.X + vector.X, Position.Y, Position.Z + vector.Y);
                    var media3Dpoints = GetEllipsePoints(center3d, 0.5);
                    
                    //左上角和中心点的差值
                    var point = new Point(mediaItem.Origion.X - correctBounds.Left,
                        mediaItem.Origion.Y - correctBounds.Top);
                    // UVs trace a circle of half the default media width around the media origin,
                    // so each small disc shows that media's part of the node texture.
                    var mediaPoints = GetEllipsePoints(point, MediaItem.DefaultSize.Width / 2,
                        correctBounds.Size);
                    CreateEllipseSurface(builder, media3Dpoints, mediaPoints, center3d, new Point(point.X / correctBounds.Width, point.Y / correctBounds.Height));
                    MediaItems.Add((center3d, 0.5));
                }

               
            }
            return builder.ToMesh(false);
        }



        /// <summary>
        /// 生成片面
        /// </summary>
        /// <param name="builder"></param>
        /// <param name="points"></param>
        /// <param name="center"></param>
        private void CreateEllipseSurface(MeshBuilder builder, List<Point3D> points,List<Point> uvs, Point3D center,Point uvCenter)
        {
            // One triangle per rim point, fanned from the center; next wraps to 0 so the last
            // triangle closes the ring. points and uvs have equal counts because both come from
            // GetEllipsePoints with the same Theta.
            for (var i = 0; i < points.Count; i++)
            {
                var next = i + 1 > points.Count - 1 ? 0 : i + 1;
                builder.AddTriangle(center, points[i], points[next], uvCenter,uvs[i],uvs[next]);
            }
        } 
       
          
           
        
        /// <summary>
        /// 根据摄像机位置更新三角形的方向
        /// </summary>
        /// <param name="lookDirection"></param>
        public void UpdateMindlyNodeTransformByCameraPostion(Vector3D lookDirection)
        {
            var normalVector = GetNormalVector();
            // Negated so it points back toward the camera; Z is then dropped, so the disc turns
            // toward the XY projection of that direction.
            lookDirection *= -1;
            
            //得到绕y轴旋转后的向量,使摄像机在xoy面上的投影向量与三角形方向相同
            var lookDirectionxy = new Vector3D(lookDirection.X, lookDirection.Y, 0);
            var vector = Vector3D.CrossProduct(normalVector, lookDirectionxy);
            var angle = Vector3D.AngleBetween(normalVector, lookDirectionxy);
      
            //叉乘归一化后与目标向量的夹角值
            var transformGroup = Transform as Transform3DGroup;
            // A non-group Transform is wrapped into the group so it still applies before the new
            // rotation.
            if (transformGroup is null)
            {
                transformGroup = new Transform3DGroup();
                if (Transform != null)
                {
                    transformGroup.Children.Add(Transform);
                }
            }
            // Each call appends one more rotation about Position. Because the normal is measured
            // after the earlier rotations, the new one covers only the remaining angle.
            RotateTransform3D rt = new RotateTransform3D(new AxisAngleRotation3D(vector, angle), Position);
            transformGroup.Children.Add(rt);
            Transform = transformGroup;
        }
        
        /// <summary>
        /// 获取当前法向量
        /// </summary>
        /// <returns></returns>
        private Vector3D GetNormalVector()
        {
            Vector3D normalVector;
            // Without a group the untransformed rim is used; otherwise Position and the first two
            // rim points go through the group, so the normal includes the rotations already
            // applied.
            if (Transform is not Transform3DGroup transformGroup)
            {
                var vector1 = points[0] - Position;
                var vector2 = points[1] - Position;
                normalVector = Vector3D.CrossProduct(vector1, vector2);
            }
            else
            {
                var trans_centerPoint = transformGroup.Transform(Position);
                var trans_pos0 = transformGroup.Transform(points[0]);
                var trans_pos1 = transformGroup.Transform(points[1]);
                normalVector = Vector3D.CrossProduct(trans_pos0 - trans_centerPoint, trans_pos1 - trans_centerPoint);
            }
            normalVector.Normalize();   //归一化
            return normalVector;
        }

        /// <summary>
        /// Rim vertex count for both point lists; the default 40 gives a 9 degree step. Setting it
        /// triggers no rebuild, and 0 leaves the lists empty.
        /// </summary>
        public int Theta { get=> theta; set => theta = value; }

        /// <summary>
        /// 根据角度生成一系列圆上顶点的三维坐标
        /// </summary>
        /// <param name="center">圆点位置</param>
        /// <param name="radius">半径</param>
        /// <returns>顶点集合</returns>
        private List<Point3D> GetEllipsePoints(Point3D center, double radius)
        {
            //角度
            var angle = 360d / Theta;
            var points = new List<Point3D>();
            //先垂直向上取一个点
            var vector = new Vector3D(0, 0, 1);
            // Starting from +Z and rotating about +Y keeps every point at the center's Y, so the
            // disc lies in the XZ plane.
            for (int i = 0; i < Theta; i++)
            {
                var rotatedPoint = vector.GetRotatedVector3D(new Vector3D(0, 1, 0), angle * i);
                points.Add(rotatedPoint * radius + center);
            }
            return points;
        }
        
        private List<Point> GetEllipsePoints(Point center, double radius,Size size)
        {
            //角度
            var angle = 360d / Theta;
            var points = new List<Point>();
            //先垂直向上取一个点
            var vector = new Vector(0, -1);
            for (int i = 0; i < Theta; i++)
            {
                // Starts straight up in screen coordinates and is divided by size to give UVs;
                // e.g. center (100,100), radius 100 and size 200x200 give a first UV of (0.5, 0).
                var rotatedPoint = vector.GetRotateVector(-angle * i) * radius + center;
                points.Add(new Point(rotatedPoint.X / size.Width, rotatedPoint.Y / size.Height));
            }
            return points;
        }
    }
}
