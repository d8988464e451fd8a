/*
 * Undoes and redoes attaching a remark: undo clears IsAttached and calls ShowAndSelect, while redo
 * sets both IsShowed and IsAttached to true. Neither direction records prior state, so both always
 * apply fixed values.
 */
using System.Windows.Media.Animation;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 夹附备注的撤销重做
/// </summary>
public class AttachRemarkOperation:RemarkOperation
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="remarkControl"></param>
    /// <param name="slide"></param>
    public AttachRemarkOperation(RemarkControl remarkControl, Slide slide) : base(remarkControl, slide)
    {
    }

    protected override void OnUndo()
    {
        
        RemarkControl.Remark.IsAttached = false;
        RemarkControl.Remark.ShowAndSelect();

    }

    protected override void OnRedo()
    {
        RemarkControl.Remark.IsShowed = true;
        RemarkControl.Remark.IsAttached = true;
    }
}
