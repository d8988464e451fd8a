/*
 * Stores the input filters of each board in a weak table keyed by the board, so a board's list
 * lives only as long as the board. The list is created on first access with the eraser and
 * manipulation gesture filters, in that order, and filters added later go after them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Sytazo.Paint.Features;

namespace Sytazo.Paint.Framework
{
    /// <summary>
    /// 每个画板的输入滤镜。画板默认带有擦除手势和漫游手势两个滤镜
    /// </summary>
    public static class BoardFilterProvider
    {
        /// <summary>
        /// A ConditionalWeakTable does not keep a board alive.
        /// </summary>
        private static readonly ConditionalWeakTable<Board, List<IBoardFilter>> Filters =
            new ConditionalWeakTable<Board, List<IBoardFilter>>();

        /// <summary>
        /// Appended last, so this filter is asked after the default ones.
        /// </summary>
        public static void AddFilter(Board board, IBoardFilter filter) => GetFiltersList(board).Add(filter);

        /// <summary>
        /// 移除画板上类型为 <typeparamref name="T"/> 的滤镜
        /// </summary>
        public static void RemoveFilter<T>(Board board) where T : IBoardFilter =>
            GetFiltersList(board).RemoveAll(filter => filter is T);

        /// <summary>
        /// Returns the live list, not a copy. BoardController copies it before it dispatches.
        /// </summary>
        public static IReadOnlyList<IBoardFilter> GetFilters(Board board) => GetFiltersList(board);

        /// <summary>
        /// GetValue creates the list once per board and returns that same list afterwards.
        /// </summary>
        private static List<IBoardFilter> GetFiltersList(Board board) =>
            Filters.GetValue(board, _ => new List<IBoardFilter> { new EraserGestureFilter(), new ManipulationGestureFilter() });
    }
}
