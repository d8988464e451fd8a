/*
 * Undoes and redoes a legend move or resize by passing the whole before or after
 * ChartLegendSaveInfo to the legend's SetSaveInfo. The operation is registered on the slide, but
 * the state it restores lives only in the two saved snapshots.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 图例移动后 大小改变后 的绘制操作
/// </summary>
internal class LegendBoundsChangedElementOperation : ElementOperation
{
    private readonly ChartLegendSaveInfo _oldSaveInfo;
    private readonly ChartLegendSaveInfo _newSaveInfo;
    private readonly ChartLegend _element;

    /// <inheritdoc />
    public LegendBoundsChangedElementOperation(Slide slide,
        ChartLegend legend,
        ChartLegendSaveInfo oldSaveInfo,
        ChartLegendSaveInfo newSaveInfo)
        : base(slide)
    {
        _element = legend;
        _oldSaveInfo = oldSaveInfo;
        _newSaveInfo = newSaveInfo;
    }

    /// <inheritdoc />
    protected override void OnUndo()
    {
        _element.SetSaveInfo(_oldSaveInfo);
    }

    /// <inheritdoc />
    protected override void OnRedo()
    {
        _element.SetSaveInfo(_newSaveInfo);
    }
}
