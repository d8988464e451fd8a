namespace Sytazo.Paint.Table.Contents
{
    /// <summary>
    /// 一组单元格的行列范围，从 1 开始，<see cref="Bottom"/> 和 <see cref="Right"/> 不含
    /// </summary>
    public readonly record struct CellsIndexBound(int Top, int Bottom, int Left, int Right);
}
