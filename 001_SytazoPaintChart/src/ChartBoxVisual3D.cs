/*
 * Builds a rounded-corner box mesh for one chart bar on HelixToolkit's MeshElement3D. Tessellate
 * makes the corner rectangle of the top and bottom faces with GetRectPoints. GetRoundRectPoints
 * and GetArcPoints turn each rectangle into a closed outline of four quarter arcs, and
 * ChartExtension then adds the faces and side walls. Length runs along X, Width along Y and Height
 * along Z, all around Center. Length, Height and Width are dependency properties wired to
 * GeometryChanged. Center and Slices are plain fields, so changing only them raises no geometry
 * change, and callers set them before the sizes.
 */
using HelixToolkit.Wpf;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Chart
{
    /// <summary>
    ///     Visual element that represents a mesh rendering of a Box.
    /// </summary>
    internal class ChartBoxVisual3D : MeshElement3D
    {
        /// <summary>
        ///     Identifies the <see cref="Length" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty LengthProperty = DependencyProperty.Register(
            "Length", typeof(double), typeof(ChartBoxVisual3D), new PropertyMetadata(0.0, GeometryChanged));

        /// <summary>
        ///     Identifies the <see cref="Height" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty HeightProperty = DependencyProperty.Register(
            "Height", typeof(double), typeof(ChartBoxVisual3D), new PropertyMetadata(0.0, GeometryChanged));

        /// <summary>
        ///     Identifies the <see cref="Width" /> dependency property.
        /// </summary>
        public static readonly DependencyProperty WidthProperty = DependencyProperty.Register(
            "Width", typeof(double), typeof(ChartBoxVisual3D), new PropertyMetadata(0.0, GeometryChanged));

        //圆角度划分的个数
        private int _slices = 30;

        //中心点
        private Point3D _center;

        /// <summary>
        ///     一个物体的长度
        /// </summary>
        public double Length
        {
            get => (double)GetValue(LengthProperty);
            set => SetValue(LengthProperty, value);
        }

        /// <summary>
        ///     一个物体的高度
        /// </summary>
        public double Height
        {
            get => (double)GetValue(HeightProperty);
            set => SetValue(HeightProperty, value);
        }

        /// <summary>
        ///     一个物体的宽度
        /// </summary>
        public double Width
        {
            get => (double)GetValue(WidthProperty);
            set => SetValue(WidthProperty, value);
        }

        /// <summary>
        ///     圆形中心点信息
        /// </summary>
        public Point3D Center
        {
            get => _center;
            set => _center = value;
        }

        /// <summary>
        /// 划分固定的倍数
        /// </summary>
        public int Slices
        {
            // Number of segments in each quarter arc. Each arc yields Slices + 1 points, so the
            // default of 30 gives 124 points per face outline.
            get => _slices;
            set => _slices = value;
        }

        /// <summary>
        ///     Create a mesh for the cube.
        /// </summary>
        /// <returns>The mesh.</returns>
        protected override MeshGeometry3D Tessellate()
        {
            // Any dimension below 0.0001 yields no mesh, and that includes the zero height a zero
            // data value produces.
            if (Width < 0.0001 || Height < 0.0001 || Length < 0.0001)
            {
                return null;
            }

            var b = new MeshBuilder();
            // The same rectangle is computed at Z + Height/2 and, by passing -Height, at Z -
            // Height/2. This gives the top and bottom corner sets.
            var leftTop = GetRectPoints(Center, Length, Width, Height);
            var leftBottom = GetRectPoints(Center, Length, Width, -Height);
            //添加4个圆角
            var topPoints = GetRoundRectPoints(leftTop[2], leftTop[0], leftTop[3], leftTop[1]);
            // Both outlines are built by the same calls from matching corners. Point k of the top
            // outline therefore sits straight above point k of the bottom one, with equal counts.
            var bottomPoints = GetRoundRectPoints(leftBottom[2], leftBottom[0], leftBottom[3], leftBottom[1]);
            ChartExtension.AddRoundFace(b, topPoints, Length, true);
            ChartExtension.AddRoundFace(b, bottomPoints, Length, false);
            ChartExtension.AddRoundSideFace(b, topPoints, bottomPoints, Length, true);
            return b.ToMesh();
        }

        /// <summary>
        /// 获取一个矩形的4个点
        /// </summary>
        /// <param name="center">中心点</param>
        /// <param name="length">矩形的长度</param>
        /// <param name="width">矩形的宽度</param>
        /// <param name="height">矩形的高度</param>
        private List<Point3D> GetRectPoints(Point3D center, double length, double width, double height)
        {
            double halfWidth = width / 2.0;
            double halfLength = length / 2.0;
            double halfVal = height / 2.0;
            // The corners are, relative to center, (+X,+Y), (-X,+Y), (+X,-Y) and (-X,-Y).
            // Tessellate passes them to GetRoundRectPoints reordered as indices 2, 0, 3, 1.
            return new List<Point3D>
            {
                new Point3D(center.X + halfLength, center.Y + halfWidth, center.Z + halfVal),
                new Point3D(center.X - halfLength, center.Y + halfWidth, center.Z + halfVal),
                new Point3D(center.X + halfLength, center.Y - halfWidth, center.Z + halfVal),
                new Point3D(center.X - halfLength, center.Y - halfWidth, center.Z + halfVal)
            };
        }

        /// <summary>
        /// 获取带圆角的矩形的点
        /// </summary>
        /// <param name="leftTop">左上角点</param>
        /// <param name="leftBottom">左下角点</param>
        /// <param name="rightTop">右上角点</param>
        /// <param name="rightBottom">右卡角点</param>
        /// <returns></returns>
        private List<Point3D> GetRoundRectPoints(Point3D leftTop, Point3D leftBottom, Point3D rightTop, Point3D rightBottom)
        {
            var points = new List<Point3D>();
            //内嵌圆弧的半径取长度和宽度的四分之一中较小的值
            double radius = Length / 4.0;
            radius = Math.Min(Width / 4.0, radius);
            // Each corner moves inward by radius along one edge, and its arc centre moves inward
            // along the other, so the arc centre sits radius from both edges. Example with Length
            // 2 and Width 0.8: radius = min(0.5, 0.2) = 0.2, and the (1, 0.4) corner starts at (1,
            // 0.2) around the centre (0.8, 0.2).
            var point1 = new Point3D(leftBottom.X, leftBottom.Y - radius, leftBottom.Z);
            var partPoints1 = GetArcPoints(new Point3D(point1.X - radius, point1.Y, point1.Z), point1, 90);
            points.AddRange(partPoints1);
            var point2 = new Point3D(rightBottom.X + radius, rightBottom.Y, rightBottom.Z);
            var partPoints2 = GetArcPoints(new Point3D(point2.X, point2.Y - radius, point2.Z), point2, 90);
            points.AddRange(partPoints2);
            var point3 = new Point3D(rightTop.X, rightTop.Y + radius, rightTop.Z);
            var partPoints3 = GetArcPoints(new Point3D(point3.X + radius, point3.Y, point3.Z), point3, 90);
            points.AddRange(partPoints3);
            var point4 = new Point3D(leftTop.X - radius, leftTop.Y, leftTop.Z);
            var partPoints4 = GetArcPoints(new Point3D(point4.X, point4.Y + radius, point4.Z), point4, 90);
            points.AddRange(partPoints4);
            // The arcs are appended for the (+X,+Y), (-X,+Y), (-X,-Y) and (+X,-Y) corners, in that
            // order, which walks once around the rectangle.
            return points;
        }

        /// <summary>
        /// 获取从某点开始的圆弧
        /// </summary>
        /// <param name="center"></param>
        /// <param name="from"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        private List<Point3D> GetArcPoints(Point3D center, Point3D from, double angle)
        {
            // The sweep is split into Slices equal steps. With 90 and the default 30, each step is
            // 3, and step i rotates the start radius by 3*i, so the last point lies at the full
            // sweep.
            double radian = angle / Slices;
            List<Point3D> points = new List<Point3D>
            {
                from
            };
            Point centerPoint = new Point(center.X, center.Y); // 圆心点
            Vector radius = new Point(from.X, from.Y) - centerPoint; // 组成起始半径向量           
            // The loop starts at 1 because the start point is already in the list, which gives
            // Slices + 1 points. If Slices is 0, the loop does not run and only the start point is
            // returned.
            for (int i = 1; i <= Slices; i++)
            {
                Point newPoint = Framework.ShapeElementHelper.GetRotateVector(radius, radian * i) + centerPoint;
                // Rotation happens only in the XY plane. Z comes from the arc centre, which
                // GetRoundRectPoints builds with the same Z as the start point.
                points.Add(new Point3D(newPoint.X, newPoint.Y, center.Z));
            }
            return points;
        }
    }
}
