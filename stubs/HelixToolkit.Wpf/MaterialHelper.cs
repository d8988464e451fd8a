// Stand-in for HelixToolkit.Wpf (not served here): MaterialHelper, which makes a lit material from a brush.
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace HelixToolkit.Wpf
{
    public static class MaterialHelper
    {
        /// <summary>
        /// A diffuse material of <paramref name="brush"/> lit by ambient light of grey level <paramref name="ambient"/>,
        /// with a white highlight of brightness <paramref name="specularBrightness"/> (0 to 1) and sharpness
        /// <paramref name="specularPower"/>.
        /// </summary>
        public static Material CreateMaterial(Brush brush, double specularBrightness, double specularPower, byte ambient)
        {
            var level = (float) specularBrightness;
            return new MaterialGroup
            {
                Children =
                {
                    new DiffuseMaterial(brush) { AmbientColor = Color.FromRgb(ambient, ambient, ambient) },
                    new SpecularMaterial(new SolidColorBrush(Color.FromScRgb(1, level, level, level)), specularPower),
                },
            };
        }
    }
}
