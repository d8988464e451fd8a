/*
 * Defines paired undo steps for adding and removing a group of elements on one slide, each the
 * inverse of the other. The sequence passed in is materialized into a list at construction, so
 * later changes to it don't alter what is undone or redone.
 */
using System.Collections.Generic;
using System.Linq;

namespace Sytazo.Paint.Framework.Operations
{
    /// <summary>
    /// 从页面移除元素：记录时元素还在页面上，撤销时放回
    /// </summary>
    public class RemoveElementsOperation : ElementOperation
    {
        private readonly IReadOnlyList<Element> _elements;

        public RemoveElementsOperation(Slide slide, IEnumerable<Element> elements) : base(slide)
        {
            _elements = elements.ToList();
        }

        protected override void OnUndo()
        {
            // Elements are added back one at a time in the recorded order, while the redo path
            // removes the whole list in one call.
            foreach (var element in _elements) Slide.Add(element);
        }

        protected override void OnRedo() => Slide.Remove(_elements);
    }

    /// <summary>
    /// 向页面添加元素：记录时元素已经在页面上，撤销时移除
    /// </summary>
    public class AddElementsOperation : ElementOperation
    {
        private readonly IReadOnlyList<Element> _elements;

        public AddElementsOperation(Slide slide, IEnumerable<Element> elements) : base(slide)
        {
            _elements = elements.ToList();
        }

        protected override void OnUndo() => Slide.Remove(_elements);

        protected override void OnRedo()
        {
            foreach (var element in _elements) Slide.Add(element);
        }
    }
}
