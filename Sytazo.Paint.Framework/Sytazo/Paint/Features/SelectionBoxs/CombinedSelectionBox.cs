/*
 * An adorner over the slide that draws one rectangle around the union of the selected elements'
 * bounds, and holds the TransformParams that say which transforms are allowed. Update either takes
 * explicit params or derives them from the elements, then requests a redraw. Assigning Elements
 * alone neither recomputes Params nor redraws, so Update must follow a change of selection. The
 * adorner is excluded from hit testing, so pointer input reaches the slide beneath it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Media;
using Sytazo.Paint.Features.Transformation;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.SelectionBoxs;

namespace Sytazo.Paint.Features.SelectionBoxs
{
    /// <summary>
    /// 页面上框住全部选中元素的操作框，由 <see cref="Slide"/> 在选中元素时创建；
    /// 它画出边框线，<see cref="Params"/> 决定页面是否可以拖动选中的元素
    /// </summary>
    public class CombinedSelectionBox : Adorner, ICombinedSelectionBox
    {
        private static readonly Pen SolidPen = CreatePen(null);

        private static readonly Pen DottedPen = CreatePen(DashStyles.Dash);

        public CombinedSelectionBox(Slide slide) : base(slide)
        {
            IsHitTestVisible = false;
        }

        /// <summary>
        /// 选中的元素
        /// </summary>
        public IReadOnlyList<Element> Elements { get; set; } = new List<Element>();

        /// <summary>
        /// 当前允许的操作和外观
        /// </summary>
        public TransformParams Params { get; private set; } = new TransformParams();

        public void Update(TransformParams? transformParams = null)
        {
            // A null argument means the params are derived from the current Elements.
            Params = transformParams ?? GetPermittedParams(Elements);
            InvalidateVisual();
        }

        /// <summary>
        /// 选中的元素都只能平移时只允许平移，否则全部允许
        /// </summary>
        private static TransformParams GetPermittedParams(IEnumerable<Element> elements)
        {
            // All is true for an empty list, so an empty selection counts as translate-only. One
            // element that doesn't implement IPermittedTransform allows everything. The comparison
            // is exact, so TranslateOnly | Rotate (9) is not treated as translate-only.
            var translateOnly = elements.All(element =>
                element is IPermittedTransform permitted && permitted.PermittedTransform == PermittedTransforms.TranslateOnly);
            return new TransformParams
            {
                CanTranslate = true,
                CanDisplayFrameLine = true,
                CanScale = !translateOnly,
                CanRotate = !translateOnly,
                CanManupulation = !translateOnly,
            };
        }

        protected override void OnRender(DrawingContext drawingContext)
        {
            // Skipping the empty selection avoids drawing Rect.Empty.
            if (!Params.CanDisplayFrameLine || Elements.Count == 0) return;
            // Starting from Rect.Empty makes the first union equal that element's bounds; a
            // default Rect would pull the frame out to the origin.
            var bounds = Rect.Empty;
            foreach (var element in Elements)
            {
                bounds.Union(element.Bounds);
            }

            drawingContext.DrawRectangle(null, Params.IsFrameLineDotted ? DottedPen : SolidPen, bounds);
        }

        private static Pen CreatePen(DashStyle? dashStyle)
        {
            var pen = new Pen(Brushes.DodgerBlue, 1) { DashStyle = dashStyle ?? DashStyles.Solid };
            // Frozen so that the two static pens can be shared by every instance and cannot be
            // changed afterwards.
            pen.Freeze();
            return pen;
        }
    }
}
