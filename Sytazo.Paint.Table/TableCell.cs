/*
 * Plain data for one cell: text, top-left row and column, and row and column spans that default to
 * 1.
 */
namespace Sytazo.Paint.Table
{
    /// <summary>
    /// 表格的单元格。<see cref="Row"/>、<see cref="Column"/> 是它左上角所在的行列，从 1 开始
    /// </summary>
    public class TableCell
    {
        public string Text { get; set; } = "";

        public int Row { get; set; }

        public int Column { get; set; }

        public int RowSpan { get; set; } = 1;

        public int ColumnSpan { get; set; } = 1;
    }
}
