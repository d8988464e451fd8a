/*
 * Undoes and redoes a 3D rotation of one chart by restoring three things together: the camera
 * position, the element's location and its legend margin. Undo and redo both go through SetData
 * with the before or after set of values.
 */
using System.Windows;
using System.Windows.Media.Media3D;
using Sytazo.Paint.Framework.Operations;

namespace Sytazo.Paint.Chart;

/// <summary>
/// 3D旋转的操作
/// </summary>
public class RotationChangedOperation : ElementOperation
{
    private readonly ChartElement _element;
    private readonly Point3D _oldValue;
    private readonly Point3D _newValue;
    /// <summary>
    /// Location and legend margin are saved with the camera point, so undo and redo return all
    /// three to one matching state.
    /// </summary>
    private readonly Point _oldLocation;
    private readonly Point _newLocation;
    private readonly Thickness _oldThickness;
    private readonly Thickness _newThickness;

    /// <summary>
    /// 绘图的撤销恢复操作
    /// </summary>
    public RotationChangedOperation(ChartElement element,
        Point3D oldValue,
        Point3D newValue,
        Point oldLocation,
        Point newLocation,
        Thickness oldThickness,
        Thickness newThickness)
            : base(element)
    {
        _element = element;
        _oldValue = oldValue;
        _newValue = newValue;
        this._oldLocation = oldLocation;
        this._newLocation = newLocation;
        _oldThickness = oldThickness;
        _newThickness = newThickness;
    }

    /// <summary>
    /// Undo
    /// </summary>
    protected override void OnUndo()
    {
        SetData(_oldValue, _oldLocation, _oldThickness);
    }

    /// <summary>
    /// Only a Chart3DRender can take a camera position. Any other renderer, including a 2D one,
    /// makes both undo and redo throw ArgumentException.
    /// </summary>
    private Chart3DRender GetRender3D(ChartElement element)
    {
        var render = element.ChartRender as Chart3DRender;
        if (render == null)
        {
            throw new ArgumentException("二维图表不能旋转，出现错误");
        }

        return render;
    }

    /// <summary>
    /// Applies the camera first, then moves the element, then sets the legend margin.
    /// </summary>
    private void SetData(Point3D position, Point location, Thickness margin)
    {
        GetRender3D(_element).SetCameraPosition(position, false);
        _element.Location = location;
        _element.Legend.Margin = margin;
    }

    /// <summary>
    /// Redo
    /// </summary>
    protected override void OnRedo()
    {
        SetData(_newValue, _newLocation, _newThickness);
    }
}
