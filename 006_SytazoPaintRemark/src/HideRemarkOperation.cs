/*
 * Undoes and redoes hiding a remark: redo sets IsShowed to false, and undo calls ShowAndSelect
 * rather than setting IsShowed back. No prior state is stored.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Remark;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 隐藏备注的撤销重做
/// </summary>
public class HideRemarkOperation:RemarkOperation
{
    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="remarkControl"></param>
    /// <param name="slide"></param>
    public HideRemarkOperation(RemarkControl remarkControl, Slide slide) : base(remarkControl, slide)
    {
    }

    protected override void OnUndo()
    {
        RemarkControl.Remark.ShowAndSelect();
    }

    protected override void OnRedo()
    {
        RemarkControl.Remark.IsShowed = false;
    }
}
