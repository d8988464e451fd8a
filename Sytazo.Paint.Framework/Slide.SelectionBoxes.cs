/*
 * Finds the slide that holds an element, lets callers hide or restore the slide's selection box,
 * and reports whether an element is in an active drag.
 */
using System.Windows;
using System.Windows.Media;
using Sytazo.Paint.Framework.SelectionBoxs;

namespace Sytazo.Paint.Framework
{
    public partial class Slide
    {
        /// <summary>
        /// <paramref name="element"/> 所在的页面，不在页面上时为 null
        /// </summary>
        public static Slide? GetSlide(DependencyObject? element)
        {
            while (element != null && element is not Slide)
            {
                // The visual parent comes first. Non-visual objects, and visuals without a visual
                // parent, fall back to the logical parent.
                element = (element is Visual ? VisualTreeHelper.GetParent(element) : null) ?? LogicalTreeHelper.GetParent(element);
            }

            return (Slide?) element;
        }

        /// <summary>
        /// 暂时隐藏操作框，也不再拖动选中的元素，直到 <see cref="RefreshSelectionBoxes"/>
        /// </summary>
        public void HideSelectionBoxes() => _selectionBox?.Update(new TransformParams());

        /// <summary>
        /// 按选中的元素重新显示操作框
        /// </summary>
        public void RefreshSelectionBoxes() => _selectionBox?.Update();

        /// <summary>
        /// True only after a drag has actually moved, and only for the elements being dragged.
        /// </summary>
        internal bool IsTransforming(Element element) => _isTransforming && _draggingElements?.Contains(element) == true;
    }
}
