/*
 * Projects a ModelVisual3D tree to 2D and returns the rectangle that encloses it. Points are
 * gathered recursively through child visuals and Model3DGroups, each carried through the
 * accumulated transforms into the root visual's space. They are then mapped by the given 3D-to-2D
 * transform and unioned.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media.Media3D;

namespace Sytazo.Paint.Features.Elements.Geometry3D
{
    /// <summary>
    /// 三维模型的二维计算
    /// </summary>
    public static class GeometryBuilder
    {
        /// <summary>
        /// <paramref name="visual"/> 及其子模型投影到二维后的范围。<paramref name="transform"/> 是 visual 到二维祖先的变换；
        /// <paramref name="useBoundingBox"/> 为 true 时只投影每个网格三维包围盒的角点，否则投影每个顶点
        /// </summary>
        public static Rect CalculateBounds(GeneralTransform3DTo2D transform, Visual3D visual, bool useBoundingBox)
        {
            // Starts empty, so the first union yields just that point; if nothing projects,
            // Rect.Empty is returned.
            var bounds = Rect.Empty;
            // The root starts at identity, so its own Transform is not applied here.
            foreach (var point in GetPoints(visual, Matrix3D.Identity, useBoundingBox))
            {
                // Points the transform cannot map are skipped.
                if (transform.TryTransform(point, out var point2D))
                {
                    bounds.Union(point2D);
                }
            }

            return bounds;
        }

        private static IEnumerable<Point3D> GetPoints(Visual3D visual, Matrix3D toRoot, bool useBoundingBox)
        {
            // Other Visual3D types contribute no points.
            if (visual is not ModelVisual3D modelVisual) yield break;
            if (modelVisual.Content != null)
            {
                foreach (var point in GetPoints(modelVisual.Content, toRoot, useBoundingBox)) yield return point;
            }

            foreach (var child in modelVisual.Children)
            {
                // The child transform is applied first, then the accumulated ones. For example, a
                // point at (1, 0, 0) under a child translation of (1, 0, 0) and an accumulated
                // scale of 2 ends at (4, 0, 0).
                var childToRoot = child.Transform.Value * toRoot;
                foreach (var point in GetPoints(child, childToRoot, useBoundingBox)) yield return point;
            }
        }

        private static IEnumerable<Point3D> GetPoints(Model3D model, Matrix3D toRoot, bool useBoundingBox)
        {
            var modelToRoot = model.Transform.Value * toRoot;
            if (model is Model3DGroup group)
            {
                foreach (var child in group.Children)
                {
                    foreach (var point in GetPoints(child, modelToRoot, useBoundingBox)) yield return point;
                }
            }
            else if (model is GeometryModel3D { Geometry: MeshGeometry3D mesh })
            {
                var box = mesh.Bounds;
                // Uses the eight corners of the mesh's local bounding box; an empty box falls back
                // to the vertex list.
                var points = useBoundingBox && !box.IsEmpty
                    ? new[]
                    {
                        box.Location, new Point3D(box.X + box.SizeX, box.Y, box.Z), new Point3D(box.X, box.Y + box.SizeY, box.Z),
                        new Point3D(box.X, box.Y, box.Z + box.SizeZ), new Point3D(box.X + box.SizeX, box.Y + box.SizeY, box.Z),
                        new Point3D(box.X + box.SizeX, box.Y, box.Z + box.SizeZ), new Point3D(box.X, box.Y + box.SizeY, box.Z + box.SizeZ),
                        new Point3D(box.X + box.SizeX, box.Y + box.SizeY, box.Z + box.SizeZ),
                    }
                    : (IEnumerable<Point3D>) mesh.Positions;
                // Mesh-local points are moved into the root's space before projection.
                foreach (var point in points) yield return modelToRoot.Transform(point);
            }
        }
    }
}
