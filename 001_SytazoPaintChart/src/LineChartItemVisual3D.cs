/*
 * Builds the mesh for one line series. Tessellate turns each value into a point in the XZ plane,
 * spaced along X and raised by the scaled value, then sweeps a rounded-rectangle outline along
 * those points. GetPoints finds four corners of an outline at each point, GetRoundPoints rounds
 * the corners using GetArcPoints, and the builder closes the ends and joins consecutive outlines.
 * ItemWidth sets the depth along Y and Height the thickness across the line; Height is a
 * dependency property registered with the geometry-changed callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using HelixToolkit.Wpf;

namespace Sytazo.Paint.Chart {
    internal class LineChartItemVisual3D : MeshElement3D {
        public double Height {
            get => (double)GetValue(HeightProperty);
            set => SetValue(HeightProperty, value);
        }

        /// <summary>
        /// Filled by Tessellate and read by LineChartItem to place the labels.
        /// </summary>
        public List<Point3D> Positions {
            get => _positions;
            set => _positions = value;
        }

        private readonly ChartData _data;
        private readonly ChartItemInfo _chartInfo;
        private List<Point3D> _positions = new();

        public LineChartItemVisual3D(ChartData data, ChartItemInfo info) {
            _data = data;
            _chartInfo = info;
        }

        protected override MeshGeometry3D Tessellate() {
            // No data, or a thickness under 0.0001 (including the default 0), gives no mesh.
            if (_data == null || Height < 0.0001) {
                return null;
            }

            var builder = new MeshBuilder();
            int count = _data.Values.Count;
            // Points spread over LineLength from the positive end. Example: LineLength 20 and 5
            // values put them 4 apart, from x = X + 8 down to X - 8.
            double eachWidth = _chartInfo.LineLength / count;
            double posefirst = _chartInfo.ItemPosition.X + (count - 1) / 2.0 * eachWidth;
            for (int i = 0; i < count; i++) {
                // The value is scaled into a Z offset above the base. Example: value 30 with Ratio
                // 10 and PerLength 2 rises 6.
                double height = _data.Values[i] / _chartInfo.Ratio * _chartInfo.PerLength;
                double x = posefirst - i * eachWidth;
                Point3D position = new(x, _chartInfo.ItemPosition.Y, _chartInfo.ItemPosition.Z + height);
                Positions.Add(position);
            }

            //得到点列表
            List<List<Point3D>> Points = GetPoints(Positions).Select(x => GetRoundPoints(x[0], x[1], x[3], x[2])).ToList();
            // The reorder x[0], x[1], x[3], x[2] passes the corners to GetRoundPoints in order
            // around the rectangle.
            if (Points.Count == 0) {
                return null;
            }
            //两种方式创建面。
            builder.AddRoundFace(Points.First(), _chartInfo.ItemWidth, front: false);
            // The first and last outlines close the two ends with opposite front flags, and each
            // consecutive pair of outlines is joined by a side face.
            builder.AddRoundFace(Points.Last(), _chartInfo.ItemWidth, front: true);
            for (int i = 0; i < Points.Count - 1; i++) {
                builder.AddRoundSideFace(Points[i], Points[i + 1], _chartInfo.ItemWidth, front: false);
            }

            return builder.ToMesh();
        }

        /// <summary>
        /// 根据初步的坐标，得到每个面的坐标列表
        /// </summary>
        /// <param name="positions"></param>
        /// <returns></returns>
        private List<List<Point3D>> GetPoints(List<Point3D> positions) {
            List<List<Point3D>> Points = new();
            for (int i = 0; i < positions.Count - 1; i++) {
                // yAxi spans half of ItemWidth along Y, giving every outline its depth.
                Vector3D yAxi = new(0, _chartInfo.ItemWidth / 2, 0);//物体高度向量
                if (i == 0) {
                    Vector3D vector3D = positions[i + 1] - positions[i];
                    // At the first point, the segment direction is turned 90 degrees about Y, so
                    // the outline stands square to the segment with half-thickness Height / 2.
                    Vector3D rotatedVector3D = RotateAtYAxis(vector3D, 90d) * Height / 2;
                    Points.Add(GetPointsFromVector(positions[i], yAxi, rotatedVector3D));
                } else {
                    // Interior points work in 2D with Z as the second axis, because all points
                    // share one Y.
                    var p1 = new System.Windows.Point(positions[i - 1].X, positions[i - 1].Z);
                    var p2 = new System.Windows.Point(positions[i].X, positions[i].Z);
                    var p3 = new System.Windows.Point(positions[i + 1].X, positions[i + 1].Z);
                    var v1 = p1 - p2;
                    var v2 = p3 - p2;
                    // Rotating v2 by half the signed angle from v2 to v1 turns it onto the
                    // bisector of the bend.
                    double angle = System.Windows.Vector.AngleBetween(v2, v1) / 2;
                    var matrix = System.Windows.Media.Matrix.Identity;
                    matrix.Rotate(angle);
                    System.Windows.Vector v = System.Windows.Vector.Multiply(v2, matrix);
                    v.Normalize();
                    // The bisector is flipped to point towards +Z, so every outline's offset
                    // points upwards and the corner order stays consistent along the line.
                    if (v.Y < 0) {
                        v *= -1;
                    }
                    // Stretching by 1 / sin of the half angle keeps the band Height / 2 thick,
                    // measured square to the segments. Example: a straight run (half angle 90)
                    // gives Height / 2; a right-angle bend (45) gives Height / 2 / 0.707, about
                    // 0.71 * Height.
                    double length = Height / 2 / Math.Sin(Math.Abs(angle / 180) * Math.PI);
                    Vector3D v3Axi = new(v.X, 0, v.Y);
                    Points.Add(GetPointsFromVector(positions[i], yAxi, v3Axi * length));
                } 
                // The last point gets its own perpendicular outline. A single value yields no
                // outlines, and no mesh is built.
                if (i == positions.Count - 2) {
                    // Reversing the segment direction does not matter, because RotateAtYAxis flips
                    // the result towards +Z anyway.
                    Vector3D vector3D = positions[i] - positions[i + 1];
                    Vector3D rotatedVector3D = RotateAtYAxis(vector3D, 90d) * Height / 2;
                    Points.Add(GetPointsFromVector(positions[i + 1], yAxi, rotatedVector3D));
                }

            }
            return Points;
        }

        /// <summary>
        /// 绕Y轴旋转,并单位化
        /// </summary>
        /// <param name="v"></param>
        /// <param name="angle">角度</param>
        /// <returns></returns>
        private Vector3D RotateAtYAxis(Vector3D v, double angle) {
            Matrix3D matrix3D = Matrix3D.Identity;
            matrix3D.Rotate(new Quaternion(new Vector3D(0, 1, 0), angle));
            Vector3D v1 = Vector3D.Multiply(v, matrix3D);
            v1.Normalize();
            // A 90-degree turn about Y makes a direction in the XZ plane into its in-plane
            // perpendicular; the flip then points it towards +Z whatever the segment's direction.
            if (v1.Z < 0) {
                v1 *= -1;
            }
            return v1;
        }

        /// <summary>
        /// 根据一个坐标点和表示向量生成两个点坐标的列表
        /// </summary>
        /// <param name="p"></param>
        /// <param name="yAxi"></param>
        /// <param name="vector"></param>
        /// <returns></returns>
        private List<Point3D> GetPointsFromVector(Point3D p, Vector3D yAxi, Vector3D vector) {
            // Corner order: [0] is +y+v, [1] is +y-v, [2] is -y+v and [3] is -y-v.
            return new List<Point3D> { p + (yAxi + vector), p + (yAxi - vector), p + (-yAxi + vector), p + (-yAxi - vector) };
        }

        /// <summary>
        /// 转换为曲形坐标的点列表
        /// </summary>
        /// <param name="leftTop"></param>
        /// <param name="leftBottom"></param>
        /// <param name="rightBottom"></param>
        /// <param name="rightTop"></param>
        /// <returns>逆时针增长的四段圆弧点坐标列表</returns>
        private List<Point3D> GetRoundPoints(Point3D leftTop, Point3D leftBottom, Point3D rightBottom, Point3D rightTop) {
            List<Point3D> pPoints = new List<Point3D>();
            Vector3D leftX = leftTop - leftBottom;
            leftX.Normalize();
            Vector3D leftY = rightBottom - leftBottom;
            leftY.Normalize();
            // origin is the axis the arcs rotate about, normal to the plane of the outline.
            Vector3D origin = Vector3D.CrossProduct(leftY, leftX);
            // diameter is used as the corner radius: half the smaller of thickness and depth.
            // Example: Height 0.1 and ItemWidth 0.8 give 0.05.
            double diameter = Math.Min(Height, _chartInfo.ItemWidth) / 2;//圆弧的直径

            //得到四个圆弧的点
            Point3D left1 = leftBottom + (leftX * diameter);
            // Each corner arc starts where the corner's edge is cut back by the radius and turns
            // 90 degrees about a centre lying one radius inside both edges.
            Point3D leftCenter = left1 + (leftY * diameter);
            pPoints.AddRange(GetArcPoints(leftCenter, left1, origin, 90));

            Point3D bottomMiddle = rightBottom - leftY * diameter;
            Point3D bottomLeft = bottomMiddle + leftX * diameter;
            pPoints.AddRange(GetArcPoints(bottomLeft, bottomMiddle, origin, 90));

            Point3D rightMiddle = rightTop - leftX * diameter;
            Point3D rightBottom1 = rightMiddle - leftY * diameter;
            pPoints.AddRange(GetArcPoints(rightBottom1, rightMiddle, origin, 90));

            Point3D topMiddle = leftTop + leftY * diameter;
            Point3D topRight = topMiddle - leftX * diameter;
            pPoints.AddRange(GetArcPoints(topRight, topMiddle, origin, 90));
            // Four arcs of 31 points each give 124 points per outline.
            return pPoints;
        }
        /// <summary>
        /// 得到圆弧点
        /// </summary>
        /// <param name="center"></param>
        /// <param name="from"></param>
        /// <param name="origin"></param>
        /// <param name="angle"></param>
        /// <returns></returns>
        private List<Point3D> GetArcPoints(Point3D center, Point3D from, Vector3D origin, double angle) {
            // Thirty equal steps of angle / 30 degrees, plus the start point, give 31 points; for
            // 90 degrees each step is 3.
            double per = angle / 30;
            List<Point3D> points = new() { from };
            Vector3D fromVector = from - center;
            for (int i = 1; i <= 30; i++) {
                fromVector = fromVector.GetRotatedVector3D(origin, per);
                points.Add(fromVector + center);
            }
            return points;
        }

        /// <summary>
        /// The default of 0 means no mesh until Height is set; each change runs the GeometryChanged
        /// callback inherited from MeshElement3D.
        /// </summary>
        public static readonly DependencyProperty HeightProperty = DependencyProperty.Register(
            "Height",
            typeof(double),
            typeof(LineChartItemVisual3D),
            new PropertyMetadata(0.0, GeometryChanged)
         );
    }
}
