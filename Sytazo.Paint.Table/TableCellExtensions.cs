/*
 * Computes the bounding row and column range of a set of cells. Bottom and Right are start plus
 * span, so a cell at row 2 spanning 3 rows gives Bottom 5.
 */
using System.Collections.Generic;
using System.Linq;
using Sytazo.Paint.Table.Contents;

namespace Sytazo.Paint.Table
{
    public static class TableCellExtensions
    {
        /// <summary>
        /// 包住 <paramref name="cells"/> 的行列范围，从 1 开始，下边和右边不含
        /// </summary>
        public static CellsIndexBound GetCellsIndexBound(this IEnumerable<TableCell> cells)
        {
            // Listed once for the four passes; an empty input makes Min throw.
            var list = cells.ToList();
            return new CellsIndexBound(
                list.Min(cell => cell.Row),
                list.Max(cell => cell.Row + cell.RowSpan),
                list.Min(cell => cell.Column),
                list.Max(cell => cell.Column + cell.ColumnSpan));
        }
    }
}
