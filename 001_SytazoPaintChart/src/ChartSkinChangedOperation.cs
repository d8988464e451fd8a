/*
 * Undoes and redoes a brush-list (skin) change on several chart elements at once. Undo gives each
 * element its own earlier list, matched by position. Redo gives every element the same new list
 * through RefreshMaterials.
 */
using System.Collections.Generic;
using System.Windows.Media;
using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 皮肤改变的操作
/// </summary>
public class ChartSkinChangedOperation : ElementOperation
{
    /// <summary>
    /// Holds one earlier list per element, in the same order as _elements. If it is shorter than
    /// _elements, undo throws when indexing.
    /// </summary>
    private readonly List<List<Brush>> _oldMaterials;
    private readonly List<Brush> _newMaterials;
    private readonly List<ChartElement> _elements;

    /// <summary>
    /// 皮肤改变的操作
    /// </summary>
    /// <param name="slide"></param>
    /// <param name="elements"></param>
    /// <param name="oldMaterials"></param>
    /// <param name="newMaterials"></param>
    public ChartSkinChangedOperation(Slide slide,
        List<ChartElement> elements,
        List<List<Brush>> oldMaterials,
        List<Brush> newMaterials) : base(slide)
    {
        _oldMaterials = oldMaterials;
        _newMaterials = newMaterials;
        _elements = elements;
    }

    protected override void OnUndo()
    {
        for (int i = 0; i < _elements.Count; i++)
        {
            _elements[i].RefreshMaterials(_oldMaterials[i]);
        }
    }

    protected override void OnRedo()
    {
        _elements
            .ForEach(x =>
            {
                x.RefreshMaterials(_newMaterials);
            });
    }
}
