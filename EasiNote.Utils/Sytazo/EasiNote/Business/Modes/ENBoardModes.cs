/*
 * Keeps one Mode per Board in a ConditionalWeakTable. Each Mode is created on first request, the
 * same object is returned for as long as the board lives, and the entry goes away when the board
 * is collected. SwitchMode sets board.Mode to that per-board instance.
 */
using System.Runtime.CompilerServices;
using Sytazo.EasiNote.Business.Api.Modes;
using Sytazo.Paint.Framework;

namespace Sytazo.EasiNote.Business.Modes
{
    /// <summary>
    /// 画板模式的切换
    /// </summary>
    public static class ENBoardModes
    {
        /// <summary>
        /// 每个画板一个编辑模式：它不接管输入，由元素自己处理选择与编辑
        /// </summary>
        private static readonly ConditionalWeakTable<Board, Mode> EditModes = new ConditionalWeakTable<Board, Mode>();

        /// <summary>
        /// 把画板切换到 <paramref name="mode"/>（目前只有编辑模式）
        /// </summary>
        /// <summary>
        /// 白板的编辑模式（第一次取时创建）
        /// </summary>
        public static Mode GetModes(Board board) => EditModes.GetValue(board, _ => new Mode());

        public static void SwitchMode(IBoardApi boardApi, ENModeEnum mode)
        {
            var board = boardApi.Board;
            // This uses the same table as GetModes, so both return the identical Mode object for a
            // given board.
            board.Mode = EditModes.GetValue(board, _ => new Mode());
        }
    }
}
