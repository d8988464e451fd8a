/*
 * Erases ink per input id. On down it opens an Erasing record sized by the eraser settings. Each
 * move tests an eraser rectangle around every stylus point against the slide's elements, and the
 * up handles its final points before closing the record. A hit stroke is replaced by the pieces
 * that WPF's erase leaves behind. Other elements vanish whole only when a subclass allows it
 * through CanEraseWhole. Closing a record that changed anything inserts one combined
 * remove-then-add operation into the board's undo stack, so each press-to-release is one undo
 * step. SwitchOff closes every open record the same way.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Sytazo.Documents;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;
using Sytazo.Paint.Settings;

namespace Sytazo.Paint.Inks
{
    /// <summary>
    /// 橡皮：擦去墨迹被橡皮经过的部分。橡皮的大小在按下时由 <see cref="EraserGestureSettings.GetEraserSizeAlgorithm"/> 决定，
    /// 一次按下到抬起的擦除是一步撤销
    /// </summary>
    public class EraserMode : Mode
    {
        private readonly Dictionary<int, Erasing> _erasings = new Dictionary<int, Erasing>();

        protected internal override void OnInputDown(Board board, ModeInputEventArgs e)
        {
            var slide = e.GetSlide(board);
            if (slide == null) return;
            // A repeated down for an id that is still open closes the old record first, so its
            // changes are kept as their own undo step.
            EndErasing(e.Id);
            // The size is fixed for the whole press; later moves reuse it even if the contact size
            // changes.
            var size = board.GetSettings<EraserGestureSettings>().GetEraserSizeAlgorithm(e, this);
            var erasing = new Erasing(board, slide, size);
            _erasings[e.Id] = erasing;
            Erase(erasing, e);
        }

        protected internal override void OnInputMove(Board board, ModeInputEventArgs e)
        {
            if (_erasings.TryGetValue(e.Id, out var erasing))
            {
                Erase(erasing, e);
            }
        }

        protected internal override void OnInputUp(Board board, ModeInputEventArgs e)
        {
            // The up may carry final points, so they are erased before the record is closed.
            OnInputMove(board, e);
            EndErasing(e.Id);
        }

        public override void SwitchOff()
        {
            // Keys are copied first because EndErasing removes entries from the dictionary.
            foreach (var id in _erasings.Keys.ToList())
            {
                EndErasing(id);
            }
        }

        /// <summary>
        /// 橡皮碰到时整个擦去的元素（墨迹之外的）
        /// </summary>
        protected virtual bool CanEraseWhole(Element element) => false;

        private void Erase(Erasing erasing, ModeInputEventArgs e)
        {
            // Each point gets its own rectangle centred on it. Example: a 40 by 20 eraser at
            // (100,50) covers x 80 to 120 and y 40 to 60.
            foreach (var point in e.GetStylusPoints())
            {
                var rect = new Rect(point.X - erasing.Size.Width / 2, point.Y - erasing.Size.Height / 2,
                    erasing.Size.Width, erasing.Size.Height);
                // The elements are copied because Remove and Add change the slide during the loop.
                // Pieces added while handling this point are not in the copy, so they are tested
                // from the next point on.
                foreach (var element in erasing.Slide.Elements.ToList())
                {
                    if (element is Ink ink)
                    {
                        // The cheap bounds test skips the stroke erase for ink the rectangle
                        // cannot reach.
                        if (!ink.Stroke.GetBounds().IntersectsWith(rect)) continue;
                        var rest = ink.Stroke.GetEraseResult(rect);
                        // A single result with every point kept means nothing was erased, so the
                        // ink stays and no change is recorded. An empty result removes the ink and
                        // adds nothing.
                        if (rest.Count == 1 && rest[0].StylusPoints.Count == ink.Stroke.StylusPoints.Count) continue;
                        erasing.Remove(ink);
                        foreach (var stroke in rest)
                        {
                            erasing.Add(new Ink(stroke));
                        }
                    }
                    else if (CanEraseWhole(element) && element.Bounds.IntersectsWith(rect))
                    {
                        erasing.Remove(element);
                    }
                }
            }
        }

        private void EndErasing(int id)
        {
            // A press that touched nothing adds no undo step.
            if (_erasings.Remove(id, out var erasing) && (erasing.Removed.Count > 0 || erasing.Added.Count > 0))
            {
                erasing.Board.UndoRedoProvider.Insert(new CombinationOperation(
                    new RemoveElementsOperation(erasing.Slide, erasing.Removed),
                    new AddElementsOperation(erasing.Slide, erasing.Added)));
            }
        }

        /// <summary>
        /// 一次按下到抬起的擦除：移走的原有元素和留下的墨迹片段
        /// </summary>
        private sealed class Erasing
        {
            public Erasing(Board board, Slide slide, Size size)
            {
                Board = board;
                Slide = slide;
                Size = size;
            }

            public Board Board { get; }

            public Slide Slide { get; }

            public Size Size { get; }

            /// <summary>
            /// Removed holds only elements that were on the slide before this press. Added holds
            /// only pieces created during the press that are still there, and no element is ever in
            /// both lists.
            /// </summary>
            public List<Element> Removed { get; } = new List<Element>();

            public List<Element> Added { get; } = new List<Element>();

            public void Remove(Element element)
            {
                Slide.Remove(element);
                // 这次擦除中留下的片段再被擦去时，它不曾存在过
                if (!Added.Remove(element))
                {
                    Removed.Add(element);
                }
            }

            public void Add(Element element)
            {
                Slide.Add(element);
                Added.Add(element);
            }
        }
    }
}
