/*
 * Two board filters intercept input before the current mode sees it, and each returns true when it
 * has taken an input. EraserGestureFilter decides on down whether a pen-mode input is an eraser
 * gesture. If it is, the filter creates an eraser mode for that input id and forwards the id's
 * moves and up to it until the up removes it. ManipulationGestureFilter tracks every touch id
 * while the manipulation setting is enabled. Once two touches are down, it ends the earlier
 * touches in the mode and turns their moves into content panning until every touch is up. Both
 * filters key their state by input id, so a move or up for an id they did not take on down returns
 * false and goes to the mode.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Sytazo.Paint.Features.Settings;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Settings;
using Sytazo.Windows.Input;

namespace Sytazo.Paint.Features
{
    /// <summary>
    /// 书写时的擦除手势：在笔模式下，按下时是擦除手势（<see cref="EraserGestureSettings.OnIsEraserGestureByInputArgs"/>）
    /// 的输入点到抬起都交给擦除手势的橡皮
    /// </summary>
    public class EraserGestureFilter : IBoardFilter
    {
        /// <summary>
        /// One eraser mode per input id, so several eraser gestures can run at once, each with its
        /// own mode instance and its own undo step.
        /// </summary>
        private readonly Dictionary<int, Mode> _erasers = new Dictionary<int, Mode>();

        public bool OnInputDown(Board board, ModeInputEventArgs e)
        {
            var settings = board.GetSettings<EraserGestureSettings>();
            var slide = e.GetSlide(board);
            // All three checks must pass: the board is in a pen mode, the input lies on a slide,
            // and the settings callback classifies it as an eraser gesture. Otherwise the pen mode
            // writes with it as usual.
            if (board.Mode is not IPenMode || slide == null || !settings.OnIsEraserGestureByInputArgs(e, slide)) return false;
            // A fresh eraser is created for each gesture and gets the down here, so its per-id
            // state starts with this input.
            var eraser = settings.OnCreateEraserMode();
            _erasers[e.Id] = eraser;
            eraser.OnInputDown(board, e);
            return true;
        }

        public bool OnInputMove(Board board, ModeInputEventArgs e)
        {
            if (!_erasers.TryGetValue(e.Id, out var eraser)) return false;
            eraser.OnInputMove(board, e);
            return true;
        }

        public bool OnInputUp(Board board, ModeInputEventArgs e)
        {
            // Removing the entry ends the gesture, so a later input reusing this id goes back to
            // the mode.
            if (!_erasers.Remove(e.Id, out var eraser)) return false;
            eraser.OnInputUp(board, e);
            return true;
        }
    }

    /// <summary>
    /// 漫游手势：两个以上触摸点按下时，它们的移动平移页面内容，不再交给模式
    /// （<see cref="ManipulationGestureSettings.IsEnabled"/> 为 false 时不处理）
    /// </summary>
    public class ManipulationGestureFilter : IBoardFilter
    {
        /// <summary>
        /// 按下的触摸点最近一次的输入和在画板上的位置
        /// </summary>
        private readonly Dictionary<int, (ModeInputEventArgs Args, Point BoardPosition)> _touches =
            new Dictionary<int, (ModeInputEventArgs, Point)>();

        /// <summary>
        /// Set when a second touch goes down and cleared only when no touches remain, so after all
        /// but one finger lift, the remaining touch still pans instead of returning to the mode.
        /// </summary>
        private bool _isManipulating;

        public bool OnInputDown(Board board, ModeInputEventArgs e)
        {
            // The first touch is recorded too, even though it is not taken here, so the filter
            // knows about it when a second touch arrives.
            if (e.DeviceInput.DeviceType != DeviceType.Touch || !board.GetSettings<ManipulationGestureSettings>().IsEnabled) return false;
            _touches[e.Id] = (e, board.ToBoardPoint(e.Position));
            // With a single touch the input is not handled, so the mode draws with it normally.
            if (_touches.Count < 2) return false;
            if (!_isManipulating)
            {
                // 开始漫游：先按下的触摸点在模式中结束
                _isManipulating = true;
                // The earlier touches are ended in the mode using their latest arguments, so the
                // mode closes them where they last were. The list is a snapshot taken before the
                // calls. The new touch e never reaches the mode because this method returns true.
                foreach (var (args, _) in _touches.Values.Where(touch => touch.Args != e).ToList())
                {
                    board.Mode?.OnInputUp(board, args);
                }
            }

            return true;
        }

        public bool OnInputMove(Board board, ModeInputEventArgs e)
        {
            if (!_touches.TryGetValue(e.Id, out var touch)) return false;
            var position = board.ToBoardPoint(e.Position);
            _touches[e.Id] = (e, position);
            // The position is stored even before panning starts, so the first panning delta is
            // measured from the latest point rather than from the down.
            if (!_isManipulating) return false;
            // The variable touch holds the previous position read before the entry was replaced.
            // Example: with two touches, one moving from (100,100) to (110,100) adds (5,0). When
            // both fingers move 10 together, the content pans 10.
            board.ContentOffset += (position - touch.BoardPosition) / _touches.Count;
            return true;
        }

        public bool OnInputUp(Board board, ModeInputEventArgs e)
        {
            if (!_touches.Remove(e.Id)) return false;
            // Every up during manipulation is swallowed, including the last, so the mode never
            // gets an up for a down it did not see.
            var handled = _isManipulating;
            if (_touches.Count == 0) _isManipulating = false;
            return handled;
        }
    }
}
