// Stand-in for HelixToolkit.Wpf (not served here): MeshBuilder, which collects triangles into a mesh.
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// Collects triangles with their texture coordinates and builds a <see cref="MeshGeometry3D"/>.
    /// </summary>
    public class MeshBuilder
    {
        private readonly Point3DCollection _positions = new Point3DCollection();
        private readonly PointCollection _textureCoordinates = new PointCollection();
        private readonly Int32Collection _triangleIndices = new Int32Collection();

        /// <summary>
        /// Adds the triangle p0, p1, p2 (counter-clockwise seen from its front) with a texture coordinate per corner.
        /// </summary>
        public void AddTriangle(Point3D p0, Point3D p1, Point3D p2, Point uv0, Point uv1, Point uv2)
        {
            var index = _positions.Count;
            _positions.Add(p0);
            _positions.Add(p1);
            _positions.Add(p2);
            _textureCoordinates.Add(uv0);
            _textureCoordinates.Add(uv1);
            _textureCoordinates.Add(uv2);
            _triangleIndices.Add(index);
            _triangleIndices.Add(index + 1);
            _triangleIndices.Add(index + 2);
        }

        /// <summary>
        /// The mesh of the triangles added so far; WPF computes its normals.
        /// </summary>
        public MeshGeometry3D ToMesh(bool freeze = false)
        {
            var mesh = new MeshGeometry3D
            {
                Positions = _positions.Clone(),
                TextureCoordinates = _textureCoordinates.Clone(),
                TriangleIndices = _triangleIndices.Clone(),
            };
            if (freeze) mesh.Freeze();
            return mesh;
        }
    }
}
