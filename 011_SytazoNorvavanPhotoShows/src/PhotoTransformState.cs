/*
 * Immutable rotation and matrix for one photo, formatted for messages. FromSlideUnits first moves
 * a slide-origin matrix to the element's origin, then builds through FromElementUnits.
 * FromElementUnits stores the rotation and matrix as passed.
 */
using Sytazo.Paint.Framework;
using System.Windows.Media;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 一张图片的旋转和变换，用来告诉界面和宿主。变换以图片（旋转后的范围）的左上角为原点
    /// </summary>
    public class PhotoTransformState
    {
        private readonly double _rotation;

        private readonly Matrix _transform;

        private PhotoTransformState(double rotation, Matrix transform)
        {
            _rotation = rotation;
            _transform = transform;
        }

        /// <summary>
        /// 没有旋转和变换
        /// </summary>
        public static PhotoTransformState Identity { get; } = new PhotoTransformState(0, Matrix.Identity);

        /// <summary>
        /// 旋转角度，归到 [0, 360)，如 -90 为 270
        /// </summary>
        public double RotationForMessage => (_rotation % 360 + 360) % 360;

        /// <summary>
        /// 变换矩阵 M11、M12、M21、M22、OffsetX、OffsetY
        /// </summary>
        public double[] TransformForMessage => new[] { _transform.M11, _transform.M12, _transform.M21, _transform.M22, _transform.OffsetX, _transform.OffsetY };

        /// <summary>
        /// 从以页面为原点的变换 <paramref name="transform"/>（元素的 <see cref="Element.Transform"/>）得到状态
        /// </summary>
        public static PhotoTransformState FromSlideUnits(Slide slide, Element element, double rotation, Matrix transform) =>
            FromElementUnits(slide, element, rotation, PhotoShowsBoardExtensions.FixMatrixOriginFromSlideToElement(element, transform));

        /// <summary>
        /// 从以元素左上角为原点的变换 <paramref name="transform"/> 得到状态
        /// </summary>
        public static PhotoTransformState FromElementUnits(Slide slide, Element element, double rotation, Matrix transform) =>
            new PhotoTransformState(rotation, transform);
    }
}
