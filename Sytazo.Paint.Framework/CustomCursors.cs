using System.Windows.Input;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 画板上操作用的光标
    /// </summary>
    public enum CursorStyle
    {
        /// <summary>
        /// 左右拉伸
        /// </summary>
        LRHv,

        /// <summary>
        /// 拖动
        /// </summary>
        DragV,

        /// <summary>
        /// 移动
        /// </summary>
        Move,
    }

    public static class CustomCursors
    {
        /// <summary>
        /// <paramref name="style"/> 对应的光标
        /// </summary>
        public static Cursor GetCursor(CursorStyle style) => style switch
        {
            CursorStyle.LRHv => Cursors.SizeWE,
            _ => Cursors.SizeAll,
        };
    }
}
