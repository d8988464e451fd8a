/*
 * Undoes and redoes a legend font-size change on several charts, and defines the per-element
 * snapshot that it restores. Undo puts back both the legend width and the legend font size from
 * each element's LegendFontSizeUndoRedoInfo, matched by position. Redo sets only the new font size
 * on every element.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 图例字体修改操作
/// </summary>
public class LegendFontSizeChangedOperation : ElementOperation
{
    private readonly List<ChartElement> _elements;
    /// <summary>
    /// Holds one snapshot per element, in _elements order.
    /// </summary>
    private readonly List<LegendFontSizeUndoRedoInfo> _legendFontSizeUndoRedoInfos;
    private readonly double _currrentFontSize;

    public LegendFontSizeChangedOperation(Slide slide,
        List<ChartElement> elements,
        List<LegendFontSizeUndoRedoInfo> legendFontSizeUndoRedoInfos,
        double currrentFontSize)
        : base(slide)
    {
        _elements = elements;
        _legendFontSizeUndoRedoInfos = legendFontSizeUndoRedoInfos;
        _currrentFontSize = currrentFontSize;
    }

    protected override void OnUndo()
    {
        for (int i = 0; i < _elements.Count; i++)
        {
            _elements[i].LegendWidth = _legendFontSizeUndoRedoInfos[i].LegendWidth;
            _elements[i].LegendFontSize = _legendFontSizeUndoRedoInfos[i].LegendFontSize;
        }
    }

    protected override void OnRedo()
    {
        _elements.ForEach(item =>
        {
            item.LegendFontSize = _currrentFontSize;
        });
    }
}

/// <summary>
/// 图例撤销重做要保存的数据
/// </summary>
public class LegendFontSizeUndoRedoInfo
{
    /// <summary>
    /// Both values are set only in the constructor, so a snapshot cannot change after it is taken.
    /// </summary>
    public double LegendFontSize { get; }
    public double LegendWidth { get; }

    public LegendFontSizeUndoRedoInfo(double legendFontSize, double legendWidth)
    {
        LegendFontSize = legendFontSize;
        LegendWidth = legendWidth;
    }
}
