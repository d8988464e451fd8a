/*
 * Records one chart-data edit for undo and redo: the data series, the x-axis titles and the
 * display mode, before and after. Undo and redo each hand one of these trios to the element's
 * UpdateChartWithUndoRedo, and differ only in which trio they pass.
 */
using Sytazo.Paint.Chart;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 图表数据修改操作
/// </summary>
public class ChartDataChangedOperation : Paint.Framework.Operations.ElementOperation
{
    private readonly ChartElement _element;
    /// <summary>
    /// Both snapshots keep the caller's lists by reference, so later edits to those lists change
    /// what undo or redo restores.
    /// </summary>
    private readonly (List<ChartData> datas, List<string> xTitle) _oldValue;
    private readonly (List<ChartData> datas, List<string> xTitle) _newValue;
    private readonly DisplayDataType _oldDisplayDataType;
    private readonly DisplayDataType _newDisplayDataType;

    public ChartDataChangedOperation(ChartElement element,
        (List<ChartData> datas, List<string> xTitle) oldValue,
        (List<ChartData> datas, List<string> xTitle) newValue,
        DisplayDataType oldDisplayDataType,
        DisplayDataType newDisplayDataType) : base(element)
    {
        _element = element;
        _oldValue = oldValue;
        _newValue = newValue;
        _oldDisplayDataType = oldDisplayDataType;
        _newDisplayDataType = newDisplayDataType;
    }

    protected override void OnUndo()
    {
        _element.UpdateChartWithUndoRedo(_oldValue.datas, _oldValue.xTitle, _oldDisplayDataType);
    }

    protected override void OnRedo()
    {
        _element.UpdateChartWithUndoRedo(_newValue.datas, _newValue.xTitle, _newDisplayDataType);
    }
}
