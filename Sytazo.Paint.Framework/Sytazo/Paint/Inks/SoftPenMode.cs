/*
 * Writes one ink stroke per input id. On down a stroke is built from the board's ink settings and
 * added to the slide at once. Each move appends points, so the stroke grows while it is drawn. The
 * up appends the last points and records one add operation for undo. SwitchOff and a repeated down
 * for an open id close strokes the same way and keep what was written. The disposable variant only
 * switches off.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Ink;
using System.Windows.Input;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;
using Sytazo.Paint.Settings;

namespace Sytazo.Paint.Inks
{
    /// <summary>
    /// 书写墨迹：每个输入点从按下到抬起写一笔，笔的颜色和粗细取画板的 <see cref="InkBoardSettings"/>，抬起时记入撤销
    /// </summary>
    public class SoftPenMode : Mode, IPenMode
    {
        private readonly Dictionary<int, (Board Board, Slide Slide, Ink Ink)> _writings = new Dictionary<int, (Board, Slide, Ink)>();

        protected internal override void OnInputDown(Board board, ModeInputEventArgs e)
        {
            var slide = e.GetSlide(board);
            if (slide == null) return;
            // A down for an id that is still writing first finishes that stroke, so it keeps its
            // own undo entry.
            EndWriting(e.Id);
            var settings = board.GetSettings<InkBoardSettings>();
            // Width and height are equal. Example: InkThickness 2 with InkScale 1.5 gives 3.
            var thickness = settings.InkThickness * settings.InkScale;
            var stroke = new Stroke(ToStrokePoints(e), new DrawingAttributes
            {
                Color = settings.InkColor,
                Width = thickness,
                Height = thickness,
                IgnorePressure = settings.IgnorePressure,
                FitToCurve = true,
            });
            var ink = new Ink(stroke);
            slide.Add(ink);
            _writings[e.Id] = (board, slide, ink);
        }

        protected internal override void OnInputMove(Board board, ModeInputEventArgs e)
        {
            if (_writings.TryGetValue(e.Id, out var writing))
            {
                writing.Ink.Stroke.StylusPoints.Add(ToStrokePoints(e));
            }
        }

        protected internal override void OnInputUp(Board board, ModeInputEventArgs e)
        {
            OnInputMove(board, e);
            EndWriting(e.Id);
        }

        /// <summary>
        /// 结束正在写的笔迹，写好的部分留下
        /// </summary>
        public override void SwitchOff()
        {
            // Keys are copied first because EndWriting removes entries from the dictionary.
            foreach (var id in _writings.Keys.ToList())
            {
                EndWriting(id);
            }
        }

        private void EndWriting(int id)
        {
            if (_writings.Remove(id, out var writing))
            {
                // The ink is already on the slide, so this entry only records the finished stroke
                // for undo.
                writing.Board.UndoRedoProvider.Insert(new AddElementsOperation(writing.Slide, new Element[] { writing.Ink }));
            }
        }

        /// <summary>
        /// Only X, Y and pressure are kept, so contact size and any other device properties are
        /// dropped from the stroke.
        /// </summary>
        private static StylusPointCollection ToStrokePoints(ModeInputEventArgs e) =>
            new StylusPointCollection(e.GetStylusPoints().Select(point => new StylusPoint(point.X, point.Y, point.PressureFactor)));
    }

    /// <summary>
    /// 书写来自画板输入的笔迹的笔
    /// </summary>
    public class SoftPenInputFromBoardWritingMode : SoftPenMode, IDisposable
    {
        public void Dispose() => SwitchOff();
    }
}
