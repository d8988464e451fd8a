/*
 * Undoes and redoes a text colour change on several charts through a caller-supplied action that
 * receives each element and a SolidColorBrush. Undo hands each element its own earlier brush by
 * position. Redo hands all of them one brush.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 前景色修改的操作
/// </summary>
public class ForegroundChangedOperation : ElementOperation
{
    private readonly List<ChartElement> _elements;
    /// <summary>
    /// Holds the earlier brushes, matched to _elements by index. It must be at least as long as
    /// _elements.
    /// </summary>
    private readonly List<SolidColorBrush> _brushes;
    private readonly Action<ChartElement, SolidColorBrush> _action;
    private readonly SolidColorBrush _currentBrush;

    public ForegroundChangedOperation(Slide slide,
        List<ChartElement> elements,
        List<SolidColorBrush> brushes,
        SolidColorBrush currentBrush,
        Action<ChartElement, SolidColorBrush> action)
        : base(slide)
    {
        _elements = elements;
        _brushes = brushes;
        _currentBrush = currentBrush;
        _action = action;
    }

    protected override void OnUndo()
    {
        for (int i = 0; i < _elements.Count; i++)
        {
            _action(_elements[i], _brushes[i]);
        }
    }

    protected override void OnRedo()
    {
        _elements.ForEach(x => { _action(x, _currentBrush); });
    }
}
