/*
 * Keeps one mode set per board in a ConditionalWeakTable, so an entry lives only as long as its
 * board and repeated lookups return the same instance. Pen starts as the writing mode and
 * Selection as a plain Mode; both may be replaced or set to null.
 */
using Sytazo.Paint.Framework;
using System.Runtime.CompilerServices;

namespace Sytazo.Norvavan.PhotoShows
{
    /// <summary>
    /// 图片展示画板的模式，每个画板一份
    /// </summary>
    public class PhotoShowsModes
    {
        private static readonly ConditionalWeakTable<Board, PhotoShowsModes> BoardModes = new ConditionalWeakTable<Board, PhotoShowsModes>();

        /// <summary>
        /// 批注的笔
        /// </summary>
        public Mode? Pen { get; set; } = new PhotoShowsWritingMode();

        /// <summary>
        /// 不批注时的选择模式
        /// </summary>
        public Mode? Selection { get; set; } = new Mode();

        /// <summary>
        /// 放大显示一张图片时最后所在的模式，界面回到放大的图片时恢复它
        /// </summary>
        public Mode? LastModeInSinglePhotoSlide { get; set; }

        /// <summary>
        /// <paramref name="board"/> 的模式，第一次取时创建，画板的输入从此交给它的模式
        /// </summary>
        public static PhotoShowsModes FromBoard(Board board)
        {
            // The Controller getter is read and its value discarded before the lookup, so only
            // what the getter itself does matters here.
            _ = board.Controller;
            return BoardModes.GetValue(board, _ => new PhotoShowsModes());
        }
    }
}
