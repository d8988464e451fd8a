using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace Sytazo.Paint.Framework
{
    public partial class Board
    {
        /// <summary>
        /// 把 <paramref name="slide"/> 加到最后一页之后，页面大小取 <see cref="SlideSize"/>
        /// </summary>
        public void Insert(Slide slide)
        {
            slide.HorizontalAlignment = HorizontalAlignment.Left;
            slide.VerticalAlignment = VerticalAlignment.Top;
            SetSlideSize(slide);
            _slides.Add(slide);
        }

        /// <summary>
        /// 删除 <paramref name="slides"/>（可以是 <see cref="Slides"/> 本身）。删掉了当前页面时转到附近的一页；
        /// 一页不剩时留一页空白页，画板总有当前页面
        /// </summary>
        public void Delete(IEnumerable<Slide> slides)
        {
            var deleting = slides.ToList();
            var index = GetSlideIndex(CurrentSlide);
            foreach (var slide in deleting)
            {
                _slides.Remove(slide);
            }

            if (CurrentSlide != null && _slides.Contains(CurrentSlide)) return;
            GoTo(Math.Clamp(index, 0, Math.Max(_slides.Count - 1, 0)));
            // 新的当前页面立刻布局，接着往上放元素的代码可以用它的实际大小
            UpdateLayout();
        }

        /// <summary>
        /// Id 为 <paramref name="id"/> 的页面，没有时为 null
        /// </summary>
        public Slide? GetSlideById(string id) => _slides.FirstOrDefault(slide => slide.Id == id);

        /// <summary>
        /// <paramref name="slide"/> 的页码（从 0 开始），不在画板上时为 -1
        /// </summary>
        public int GetSlideIndex(Slide? slide) => slide == null ? -1 : _slides.IndexOf(slide);

        /// <summary>
        /// 第 <paramref name="index"/> 页，没有这一页时为 null
        /// </summary>
        public Slide? GetSlide(int index) => index >= 0 && index < _slides.Count ? _slides[index] : null;

        /// <summary>
        /// 转到画板上的 <paramref name="slide"/>
        /// </summary>
        public void GoTo(Slide slide)
        {
            var index = GetSlideIndex(slide);
            if (index < 0) throw new ArgumentException("页面不在这个画板上。", nameof(slide));
            GoTo(index);
        }

        /// <summary>
        /// 转到上一页，已在第一页时不动
        /// </summary>
        public void GoToPreviousSlide()
        {
            var index = GetSlideIndex(CurrentSlide);
            if (index > 0) GoTo(index - 1);
        }

        /// <summary>
        /// 转到下一页，已在最后一页时不动
        /// </summary>
        public void GoToNextSlide()
        {
            var index = GetSlideIndex(CurrentSlide);
            if (index >= 0 && index < _slides.Count - 1) GoTo(index + 1);
        }
    }
}
