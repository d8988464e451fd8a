/*
 * Gives the page-space transform that carries an element from its state at RecordOldState to its
 * current state, by building unit-to-page matrices for both and handing them to
 * PhotoShowsBoardExtensions.CalcDeltaTransform. Call RecordOldState before the change; otherwise
 * the old matrix is identity.
 */
using Sytazo.Paint.Framework;
using System.Windows.Media;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 算出一个元素改变位置、大小、旋转或变换前后的差：其他元素乘上它，就跟着这个元素一起变
    /// </summary>
    public class ElementTransformDeltaCalculator
    {
        private readonly Element _element;

        private readonly bool _ignoreRotation;

        private Matrix _oldMatrix = Matrix.Identity;

        /// <param name="element">被改变的元素</param>
        /// <param name="ignoreRotation">为 true 时不计旋转，其他元素不跟着转</param>
        public ElementTransformDeltaCalculator(Element element, bool ignoreRotation)
        {
            _element = element;
            _ignoreRotation = ignoreRotation;
        }

        public void RecordOldState() => _oldMatrix = GetUnitToSlideMatrix();

        /// <summary>
        /// 页面上的点从改变前的元素到改变后的元素的变换（以页面为原点）
        /// </summary>
        public Matrix RecordNewStateAndCalculateTransformFromTheOld() =>
            PhotoShowsBoardExtensions.CalcDeltaTransform(_oldMatrix, GetUnitToSlideMatrix());

        /// <summary>
        /// 元素内容上的相对位置（0 到 1）到页面坐标：拉伸到大小，绕中心旋转，放到位置上，再做以页面为原点的变换
        /// </summary>
        private Matrix GetUnitToSlideMatrix()
        {
            var size = _element.Size;
            // Zero or negative sizes become 1 so the unit square never flattens; e.g. 0×50 scales
            // by 1×50.
            var width = size.Width > 0 ? size.Width : 1;
            var height = size.Height > 0 ? size.Height : 1;
            var matrix = Matrix.Identity;
            matrix.Scale(width, height);
            if (!_ignoreRotation) matrix.RotateAt(_element.Rotation, width / 2, height / 2);
            matrix.Translate(_element.Location.X, _element.Location.Y);
            // The element's Transform multiplies last, so it acts after placement, in page
            // coordinates.
            return matrix * _element.Transform;
        }
    }
}
