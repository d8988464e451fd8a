/*
 * Mirror of hiding: redo calls ShowAndSelect on the remark and undo sets IsShowed to false. No
 * prior state is stored, so undo always leaves the remark hidden.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Remark;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 显示备注的撤销重做
/// </summary>
public class ShowRemarkOperation:RemarkOperation
{
    /// <summary>
    /// 构造方法
    /// </summary>
    /// <param name="remarkControl"></param>
    /// <param name="slide"></param>
    public ShowRemarkOperation(RemarkControl remarkControl, Slide slide) : base(remarkControl, slide)
    {
    }

    protected override void OnUndo()
    {
        RemarkControl.Remark.IsShowed = false;
    }

    protected override void OnRedo()
    {
        RemarkControl.Remark.ShowAndSelect();
    }
}
