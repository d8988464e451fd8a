/*
 * Holds the board's pages, their shared size and the transform of the content. GoTo adds blank
 * pages as needed and sets the current page. ArrangeOverride turns SlideSize, ContentFitting and
 * ContentOffset into a render transform on the current page. Changing the size or the offset only
 * invalidates arrange, so the transform is rebuilt on the next layout pass.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 页面内容怎样适应画板的大小
    /// </summary>
    public enum FittingMode
    {
        /// <summary>
        /// 不缩放
        /// </summary>
        None,

        /// <summary>
        /// 宽和高各自缩放到画板的大小
        /// </summary>
        FitBoth,
    }

    public partial class Board
    {
        /// <summary>
        /// Page order is list order. Slides exposes this same list read-only.
        /// </summary>
        private readonly List<Slide> _slides = new List<Slide>();

        /// <summary>
        /// Zero until it is set, or until the first arrange. A width or height of zero or less
        /// means no size is given to pages.
        /// </summary>
        private Size _slideSize;

        private Vector _contentOffset;

        /// <summary>
        /// 画板的全部页面，按页码排列
        /// </summary>
        public IReadOnlyList<Slide> Slides => _slides;

        /// <summary>
        /// 页面的大小，新页面也用它
        /// </summary>
        public Size SlideSize
        {
            get => _slideSize;
            set
            {
                // Every existing page is resized so all pages share one size. Arrange then runs
                // again to rebuild the scale.
                _slideSize = value;
                foreach (var slide in _slides)
                {
                    SetSlideSize(slide);
                }

                InvalidateArrange();
            }
        }

        /// <summary>
        /// With None, the scale is 1. With FitBoth, each axis is scaled on its own, so the aspect
        /// ratio can change.
        /// </summary>
        public FittingMode ContentFitting { get; set; }

        /// <summary>
        /// 页面内容在画板上的平移（漫游手势）
        /// </summary>
        internal Vector ContentOffset
        {
            get => _contentOffset;
            set
            {
                _contentOffset = value;
                InvalidateArrange();
            }
        }

        /// <summary>
        /// 页面内容在画板上水平方向的缩放
        /// </summary>
        public double ContentScaleX => GetContentScale(ActualWidth, SlideSize.Width);

        /// <summary>
        /// 页面内容在画板上垂直方向的缩放
        /// </summary>
        public double ContentScaleY => GetContentScale(ActualHeight, SlideSize.Height);

        /// <summary>
        /// 转到第 <paramref name="index"/> 页（从 0 开始），页面不够时在后面补上空白页
        /// </summary>
        public void GoTo(int index)
        {
            // Example: with 2 pages, GoTo(4) adds pages 2, 3 and 4, then shows page 4. A negative
            // index adds nothing, and the indexer below then throws.
            while (_slides.Count <= index)
            {
                // Aligned top-left, like the pages added by Insert.
                var slide = new Slide { HorizontalAlignment = HorizontalAlignment.Left, VerticalAlignment = VerticalAlignment.Top };
                SetSlideSize(slide);
                _slides.Add(slide);
            }

            CurrentSlide = _slides[index];
            InvalidateArrange();
        }

        /// <summary>
        /// 删除全部页面和撤销重做记录，只留一页空白页
        /// </summary>
        public void ClearSlides()
        {
            // Clearing the current page first makes the setter report the change; GoTo(0) then
            // switches to a new blank page.
            CurrentSlide = null;
            _slides.Clear();
            // The undo history is dropped together with the pages.
            UndoRedoProvider.ClearAll();
            GoTo(0);
        }

        protected override Size ArrangeOverride(Size arrangeBounds)
        {
            // 宿主没有给页面大小时，页面取画板排版的大小
            if (SlideSize.Width <= 0 || SlideSize.Height <= 0) SlideSize = arrangeBounds;
            if (CurrentSlide != null)
            {
                // Scale first, then translate, so the offset is in board units and is not scaled.
                // Example: board 1600×900, page 800×600, FitBoth and offset (10,0) give scales 2
                // and 1.5, so page point (100,100) lands at (210,150).
                var transform = new Matrix();
                transform.Scale(GetContentScale(arrangeBounds.Width, SlideSize.Width), GetContentScale(arrangeBounds.Height, SlideSize.Height));
                transform.Translate(ContentOffset.X, ContentOffset.Y);
                CurrentSlide.RenderTransform = new MatrixTransform(transform);
            }

            return base.ArrangeOverride(arrangeBounds);
        }

        /// <summary>
        /// 当前页面上的点在画板上的位置
        /// </summary>
        internal Point ToBoardPoint(Point slidePoint) => CurrentSlide?.RenderTransform.Transform(slidePoint) ?? slidePoint;

        /// <summary>
        /// Returns 1 when the board or the page has no length, which avoids dividing by zero.
        /// </summary>
        private double GetContentScale(double boardLength, double slideLength) =>
            ContentFitting == FittingMode.FitBoth && boardLength > 0 && slideLength > 0 ? boardLength / slideLength : 1;

        /// <summary>
        /// Does nothing while SlideSize is unset, so the page keeps its own Width and Height.
        /// </summary>
        private void SetSlideSize(Slide slide)
        {
            if (SlideSize.Width <= 0 || SlideSize.Height <= 0) return;
            slide.Width = SlideSize.Width;
            slide.Height = SlideSize.Height;
        }
    }
}
