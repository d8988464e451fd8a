/*
 * Recognises a blackboard eraser by its contact size and holds the blackboard in eraser mode for
 * that touch. The input source calls OnTouch before raising a touch's first down, which marks
 * large contacts. OnInputDown then starts the hold for a marked id when no other eraser touch is
 * active and the blackboard isn't locked. Down and move are never handled here, so the mode still
 * receives them.
 */
using System.Collections.Generic;
using Sytazo.Paint.Framework;
using Sytazo.Paint.FourSidesInfraredBlackboardSDK;

namespace Sytazo.Paint.Inks.FourSidesInfraredBlackboard
{
    /// <summary>
    /// 四边红外黑板的板擦：接触面宽和高都不小于 <see cref="EraserContactSize"/> 的触摸是板擦，
    /// 它按下到抬起期间黑板锁定在橡皮模式
    /// </summary>
    public class BlackboardFilter : IBoardFilter
    {
        /// <summary>
        /// 板擦接触面的最小宽高（设备值）
        /// </summary>
        public const int EraserContactSize = 500;

        private readonly IBlackboard _blackboard;

        /// <summary>
        /// 由 <see cref="OnTouch"/> 认出、还没按下的板擦触摸点
        /// </summary>
        private readonly HashSet<int> _eraserTouches = new HashSet<int>();

        /// <summary>
        /// Only one eraser touch is held at a time; a second large contact while one is active just
        /// passes through as normal input.
        /// </summary>
        private int? _erasingId;

        public BlackboardFilter(IBlackboard blackboard)
        {
            _blackboard = blackboard;
        }

        /// <summary>
        /// 看设备报告的触摸，认出板擦
        /// </summary>
        public void OnTouch(TouchEventArgs e)
        {
            if (e.W >= EraserContactSize && e.H >= EraserContactSize)
            {
                _eraserTouches.Add(e.ID);
            }
        }

        public bool OnInputDown(Board board, ModeInputEventArgs e)
        {
            // Remove also clears the mark when the hold is not started, so a stale mark can't
            // affect a later reuse of the id.
            if (_eraserTouches.Remove(e.Id) && _erasingId == null && !_blackboard.LockMode)
            {
                _erasingId = e.Id;
                _blackboard.StartEnsureEraserMode();
            }

            return false;
        }

        public bool OnInputMove(Board board, ModeInputEventArgs e) => false;

        public bool OnInputUp(Board board, ModeInputEventArgs e)
        {
            if (_erasingId == e.Id)
            {
                // 先让橡皮模式收到抬起，再恢复原来的模式
                board.Mode?.OnInputUp(board, e);
                _erasingId = null;
                _blackboard.EndEnsureEraserMode();
                // Returning true stops the restored mode from also receiving this up.
                return true;
            }

            return false;
        }
    }
}
