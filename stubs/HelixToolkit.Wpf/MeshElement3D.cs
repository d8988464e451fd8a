// Stand-in for HelixToolkit.Wpf (not served here): MeshElement3D, the base of visuals built from one mesh.
using System.Windows;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    /// <summary>
    /// A visual showing one mesh that <see cref="Tessellate"/> builds; it is rebuilt whenever a property
    /// registered with <see cref="GeometryChanged"/> changes.
    /// </summary>
    public abstract class MeshElement3D : ModelVisual3D
    {
        public static readonly DependencyProperty MaterialProperty = DependencyProperty.Register(
            "Material", typeof(Material), typeof(MeshElement3D), new PropertyMetadata(null, MaterialChanged));

        public static readonly DependencyProperty BackMaterialProperty = DependencyProperty.Register(
            "BackMaterial", typeof(Material), typeof(MeshElement3D), new PropertyMetadata(null, MaterialChanged));

        private readonly GeometryModel3D _model = new GeometryModel3D();

        protected MeshElement3D()
        {
            Content = _model;
        }

        /// <summary>
        /// Material of the front faces.
        /// </summary>
        public Material Material
        {
            get => (Material) GetValue(MaterialProperty);
            set => SetValue(MaterialProperty, value);
        }

        /// <summary>
        /// Material of the back faces.
        /// </summary>
        public Material BackMaterial
        {
            get => (Material) GetValue(BackMaterialProperty);
            set => SetValue(BackMaterialProperty, value);
        }

        /// <summary>
        /// Property-changed callback for the properties the mesh depends on: rebuilds the mesh.
        /// </summary>
        protected static void GeometryChanged(DependencyObject d, DependencyPropertyChangedEventArgs e) =>
            ((MeshElement3D) d)._model.Geometry = ((MeshElement3D) d).Tessellate();

        private static void MaterialChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = (MeshElement3D) d;
            element._model.Material = element.Material;
            element._model.BackMaterial = element.BackMaterial;
        }

        /// <summary>
        /// Builds the mesh; null shows nothing.
        /// </summary>
        protected abstract MeshGeometry3D Tessellate();
    }
}
