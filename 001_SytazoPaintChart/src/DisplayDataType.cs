namespace Sytazo.Paint.Chart;

/// <summary>
/// 数据展示方式
/// </summary>
public enum DisplayDataType
{
    /// <summary>
    /// None is the default, meaning no row or column layout is set.
    /// </summary>
    None,
    Row,
    Column
}
