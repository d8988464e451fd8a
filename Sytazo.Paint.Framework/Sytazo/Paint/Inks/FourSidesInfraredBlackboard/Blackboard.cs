/*
 * Contract for a four-sided infrared blackboard. It exposes its board and an optional drag
 * operation, along with paired Start/End calls that hold the board in eraser or pen mode while
 * LockMode is set.
 */
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Inks.FourSidesInfraredBlackboard
{
    /// <summary>
    /// 四边红外黑板：它的画板，以及拿起板擦或笔时锁定的模式
    /// </summary>
    public interface IBlackboard
    {
        Board Board { get; }

        /// <summary>
        /// 拖动元素的操作；没有时为 null
        /// </summary>
        IDragElementModeOperation? DragElementModeOperation { get; }

        /// <summary>
        /// 是否锁定在橡皮或笔模式
        /// </summary>
        bool LockMode { get; }

        void StartEnsureEraserMode();

        void EndEnsureEraserMode();

        void StartEnsurePenMode();

        void EndEnsurePenMode();
    }

    /// <summary>
    /// 黑板上拖动元素的操作
    /// </summary>
    public interface IDragElementModeOperation
    {
    }
}
