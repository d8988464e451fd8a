namespace Sytazo.Paint.Chart;
/// <summary>
/// 帮助类
/// 目前只有给 <see cref="Charts"/> 增加了方法
/// </summary>
public static class DisplayDataTypeHelper
{

    /// <summary>
    /// 获取对应的 Charts 的默认展开数据类型
    /// </summary>
    /// <param name="type"></param>
    /// <returns></returns>
    public static DisplayDataType GetDefaultDisplayDataType(this Charts type)
    {
        // Pie charts take one slice per row total, so they default to Column. Every other
        // type, including unknown ones, falls back to Row.
        switch (type)
        {
            case Charts.Pie:
                return DisplayDataType.Column;
            default:
                return DisplayDataType.Row;
        }
    }
}
