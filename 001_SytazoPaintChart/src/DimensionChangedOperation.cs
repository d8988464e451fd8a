/*
 * Undoes and redoes a dimension switch on several charts. Undo and redo make the identical
 * SwitchToOtherDimension(false) call on every element, so the operation keeps no before or after
 * state of its own.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 维度修改操作
/// </summary>
public class DimensionChangedOperation : ElementOperation
{
    private readonly List<ChartElement> _elements;

    public DimensionChangedOperation(Slide slide, List<ChartElement> elements) : base(slide)
    {
        _elements = elements;
    }

    protected override void OnUndo()
    {
        _elements.ForEach(x => { x.SwitchToOtherDimension(false); });
    }

    protected override void OnRedo()
    {
        _elements.ForEach(x => { x.SwitchToOtherDimension(false); });
    }
}
