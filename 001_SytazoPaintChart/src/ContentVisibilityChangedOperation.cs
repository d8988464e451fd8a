/*
 * Undoes and redoes a visibility change on several charts, aimed at either the legend or the data
 * tags. Undo restores each element's earlier value by position. Redo applies one shared value to
 * all of them.
 */
using System.Windows;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 内容是否可见的操作
/// </summary>
public class ContentVisibilityChangedOperation : ElementOperation
{
    private readonly List<ChartElement> _elements;
    /// <summary>
    /// Paired by index with _elements, so it needs at least as many entries as there are elements.
    /// </summary>
    private readonly List<Visibility> _oldValues;
    private readonly Visibility _newValue;
    /// <summary>
    /// True targets LegendVisibility. False, the default, targets DataTagVisibility on the
    /// element's ChartRender.
    /// </summary>
    private readonly bool _isLegend;

    public ContentVisibilityChangedOperation(Slide slide,
        List<ChartElement> elements,
        List<Visibility> oldValues,
        Visibility newValue,
        bool isLegend = false)
        : base(slide)
    {
        _elements = elements;
        _oldValues = oldValues;
        _newValue = newValue;
        _isLegend = isLegend;
    }

    protected override void OnUndo()
    {
        for (int i = 0; i < _elements.Count; i++)
        {
            if (_isLegend)
            {
                _elements[i].LegendVisibility = _oldValues[i];
            }
            else
            {
                _elements[i].ChartRender.DataTagVisibility = _oldValues[i];
            }
        }
    }

    protected override void OnRedo()
    {
        _elements
            .ForEach(x =>
            {
                if (_isLegend)
                {
                    x.LegendVisibility = _newValue;
                }
                else
                {
                    x.ChartRender.DataTagVisibility = _newValue;
                }
            });
    }
}
