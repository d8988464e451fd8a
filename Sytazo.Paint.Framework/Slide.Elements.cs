using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace Sytazo.Paint.Framework
{
    public partial class Slide
    {
        /// <summary>
        /// 页面上的元素，按添加的顺序
        /// </summary>
        public IReadOnlyList<Element> Elements => Children.OfType<Element>().ToList();

        /// <summary>
        /// 呈现页面内容的画布
        /// </summary>
        private Canvas Canvas => this;

        /// <summary>
        /// 移除元素；<paramref name="elements"/> 可以是对 <see cref="Elements"/> 的查询
        /// </summary>
        public void Remove(IEnumerable<Element> elements)
        {
            foreach (var element in elements.ToList())
            {
                Remove(element);
            }
        }

        /// <summary>
        /// 在页面的元素都已加载（可以呈现）时执行 <paramref name="action"/>。这里的元素一直在页面上，直接执行
        /// </summary>
        public void UseReloadedElements(Action<Slide> action) => action(this);
    }
}
