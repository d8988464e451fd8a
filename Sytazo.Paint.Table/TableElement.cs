/*
 * Holds a table as a list of rows of cells, plus the selection and a header flag; the counts are
 * recomputed from the rows on each read.
 */
using System.Collections.Generic;
using System.Linq;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Table
{
    /// <summary>
    /// 页面上的表格元素：按行存放的单元格和选中的单元格
    /// </summary>
    public class TableElement : Element
    {
        /// <summary>
        /// 单元格，TableCells[行][列]，行列从 0 开始
        /// </summary>
        public List<List<TableCell>> TableCells { get; set; } = new List<List<TableCell>>();

        /// <summary>
        /// 选中的单元格
        /// </summary>
        public List<TableCell> SelectedCells { get; set; } = new List<TableCell>();

        /// <summary>
        /// 第一行是否为表头
        /// </summary>
        public bool ContainHeader { get; set; }

        public int RowCount => TableCells.Count;

        /// <summary>
        /// Rows may differ in length, so the widest one counts; no rows gives 0, because Max would
        /// throw on an empty list.
        /// </summary>
        public int ColumnCount => TableCells.Count == 0 ? 0 : TableCells.Max(row => row.Count);
    }
}
