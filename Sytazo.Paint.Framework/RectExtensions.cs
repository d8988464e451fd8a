/*
 * Computes the axis-aligned bounding box of a rect rotated about its own center. It works on the
 * by-value copy, so the caller's rect is unchanged. For example, (0,0,4,2) rotated by 90° gives
 * (1,-1,2,4).
 */
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Framework
{
    public static class RectExtensions
    {
        /// <summary>
        /// 矩形绕自己的中心旋转 <paramref name="angle"/> 度后的外接矩形，如转 90° 时宽高交换、中心不变
        /// </summary>
        public static Rect Rotate(this Rect rect, double angle)
        {
            var matrix = Matrix.Identity;
            matrix.RotateAt(angle, rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
            rect.Transform(matrix);
            return rect;
        }
    }
}
