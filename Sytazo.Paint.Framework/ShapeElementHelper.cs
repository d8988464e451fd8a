using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 图形元素的几何辅助方法
    /// </summary>
    public static class ShapeElementHelper
    {
        /// <summary>
        /// 获取旋转后的向量
        /// </summary>
        /// <param name="src">原始向量</param>
        /// <param name="rotation">角度（度，按 WPF 的屏幕坐标顺时针）</param>
        public static Vector GetRotateVector(this Vector src, double rotation)
        {
            var matrix = Matrix.Identity;
            matrix.Rotate(rotation);
            return Vector.Multiply(src, matrix);
        }
    }
}
