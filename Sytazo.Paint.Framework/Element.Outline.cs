using System.Windows;

namespace Sytazo.Paint.Framework
{
    public partial class Element
    {
        /// <summary>
        /// 元素的轮廓
        /// </summary>
        public ElementOutline Outline => new ElementOutline(this);

        /// <summary>
        /// 元素所画内容（含描边）在页面上的范围；默认是 <see cref="Bounds"/>
        /// </summary>
        protected internal virtual Rect GetOutlineBounds() => Bounds;
    }

    /// <summary>
    /// 元素的轮廓
    /// </summary>
    public sealed class ElementOutline
    {
        private readonly Element _element;

        internal ElementOutline(Element element)
        {
            _element = element;
        }

        /// <summary>
        /// 轮廓在页面上的外接矩形；<paramref name="includeStroke"/> 为 true 时含描边（框架的元素的范围总含描边）
        /// </summary>
        public Rect GetExternalBounds(bool includeStroke) => _element.GetOutlineBounds();
    }
}
