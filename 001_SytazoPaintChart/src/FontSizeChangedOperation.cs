/*
 * Undoes and redoes a font-size change on several charts through a setter supplied by the caller,
 * so one operation serves whichever text property that setter writes. Undo restores each element's
 * earlier size by position. Redo applies one size to all elements.
 */
using System.Collections.Generic;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 字号修改的操作
/// </summary>
public class FontSizeChangedOperation : ElementOperation
{
    private readonly List<ChartElement> _elements;
    /// <summary>
    /// Holds the earlier sizes, matched by index to _elements.
    /// </summary>
    private readonly List<double> _fontSizes;
    /// <summary>
    /// Called as (element, size) for every change, in undo and redo alike.
    /// </summary>
    private readonly Action<ChartElement, double> _setFontSize;
    private readonly double _currrentFontSize;

    public FontSizeChangedOperation(Slide slide, 
        List<ChartElement> elements, 
        List<double> fontSizes, 
        double currrentFontSize, 
        Action<ChartElement, double> setFontSizeAction)
        : base(slide)
    {
        _elements = elements;
        _fontSizes = fontSizes;
        _currrentFontSize = currrentFontSize;
        _setFontSize = setFontSizeAction;
    }

    protected override void OnUndo()
    {
        for (int i = 0; i < _elements.Count; i++)
        {
            _setFontSize(_elements[i], _fontSizes[i]);
        }
    }

    protected override void OnRedo()
    {
        _elements.ForEach(x =>
        {
            _setFontSize(x, _currrentFontSize);
        });
    }
}
