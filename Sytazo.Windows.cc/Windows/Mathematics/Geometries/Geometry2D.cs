using System.Windows;

namespace Sytazo.Windows.Mathematics.Geometries
{
    /// <summary>
    /// 二维几何计算
    /// </summary>
    public static partial class Geometry2D
    {
        /// <summary>
        /// 矩形的中心点
        /// </summary>
        public static Point Center(Rect rect) => new Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
    }
}
