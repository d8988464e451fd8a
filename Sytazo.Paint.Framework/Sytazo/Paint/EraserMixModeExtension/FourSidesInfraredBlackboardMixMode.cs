/*
 * Chooses a target mode for each input Id at press time, then sends that input's moves and release
 * to the same target until it lifts or the mode is switched off.
 */
using System.Collections.Generic;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Settings;

namespace Sytazo.Paint.EraserMixModeExtension
{
    /// <summary>
    /// 四边红外黑板上笔和擦除手势的混合模式：按下时是擦除手势
    /// （<see cref="EraserGestureSettings.OnIsEraserGestureByInputArgs"/>）的输入点交给橡皮，其它的交给包含的模式
    /// </summary>
    public class FourSidesInfraredBlackboardMixMode : Mode
    {
        private readonly Mode _mode;

        /// <summary>
        /// Maps each input Id to the mode chosen at its press.
        /// </summary>
        private readonly Dictionary<int, Mode> _targets = new Dictionary<int, Mode>();

        /// <summary>
        /// Created on the first eraser gesture and reused afterwards.
        /// </summary>
        private Mode? _eraserMode;

        public FourSidesInfraredBlackboardMixMode(Mode mode)
        {
            _mode = mode;
        }

        protected internal override void OnInputDown(Board board, ModeInputEventArgs e)
        {
            var settings = board.GetSettings<EraserGestureSettings>();
            var slide = e.GetSlide(board);
            // With no slide under the input, the wrapped mode always gets it.
            var target = slide != null && settings.OnIsEraserGestureByInputArgs(e, slide)
                ? _eraserMode ??= settings.OnCreateEraserMode()
                : _mode;
            _targets[e.Id] = target;
            target.OnInputDown(board, e);
        }

        protected internal override void OnInputMove(Board board, ModeInputEventArgs e)
        {
            if (_targets.TryGetValue(e.Id, out var target)) target.OnInputMove(board, e);
        }

        protected internal override void OnInputUp(Board board, ModeInputEventArgs e)
        {
            if (_targets.Remove(e.Id, out var target)) target.OnInputUp(board, e);
        }

        public override void SwitchOff()
        {
            // Forgets the routes, so moves and releases of inputs still down afterwards are
            // ignored. The eraser is switched off only if it was created.
            _targets.Clear();
            _mode.SwitchOff();
            _eraserMode?.SwitchOff();
        }
    }
}
