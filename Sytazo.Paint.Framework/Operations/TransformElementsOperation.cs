/*
 * Snapshots each element's location, size, transform and rotation before and after a change. It
 * reapplies the first set on undo and the second on redo. The Builder must be used in order:
 * RecordSource before the change, then RecordTarget afterwards. RecordTarget reads the current
 * state of the same elements and pairs it with the stored one. Calling RecordTarget without
 * RecordSource yields an operation with no changes.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace Sytazo.Paint.Framework.Operations
{
    /// <summary>
    /// 改变页面上元素的位置、大小、变换和旋转：撤销时回到改变前，重做时回到改变后。用 <see cref="Builder"/> 记录
    /// </summary>
    public class TransformElementsOperation : ElementOperation
    {
        private readonly IReadOnlyList<(Element Element, State Source, State Target)> _changes;

        private TransformElementsOperation(Slide slide, IReadOnlyList<(Element, State, State)> changes) : base(slide)
        {
            _changes = changes;
        }

        protected override void OnUndo()
        {
            foreach (var change in _changes) change.Source.ApplyTo(change.Element);
        }

        protected override void OnRedo()
        {
            foreach (var change in _changes) change.Target.ApplyTo(change.Element);
        }

        /// <summary>
        /// 改变前 <see cref="RecordSource"/>，改变后 <see cref="RecordTarget"/> 得到操作
        /// </summary>
        public class Builder
        {
            private readonly Slide _slide;

            private IReadOnlyList<(Element Element, State Source)> _sources = new List<(Element, State)>();

            public Builder(Slide slide)
            {
                _slide = slide;
            }

            /// <summary>
            /// 记下 <paramref name="elements"/> 改变前的状态
            /// </summary>
            public void RecordSource(IEnumerable<Element> elements)
            {
                // ToList evaluates the states now. A lazy query would read them only after the
                // change, making source and target equal.
                _sources = elements.Select(element => (element, State.Of(element))).ToList();
            }

            /// <summary>
            /// 记下同一些元素改变后的状态
            /// </summary>
            public TransformElementsOperation RecordTarget() =>
                new TransformElementsOperation(_slide, _sources.Select(source => (source.Element, source.Source, State.Of(source.Element))).ToList());
        }

        private readonly record struct State(Point Location, Size Size, Matrix Transform, double Rotation)
        {
            public static State Of(Element element) => new State(element.Location, element.Size, element.Transform, element.Rotation);

            /// <summary>
            /// Location, Size and Transform each go through Element.ChangeBounds, so applying a
            /// state can raise BoundsChanged up to three times. Rotation is set last.
            /// </summary>
            public void ApplyTo(Element element)
            {
                element.Location = Location;
                element.Size = Size;
                element.Transform = Transform;
                element.Rotation = Rotation;
            }
        }
    }
}
