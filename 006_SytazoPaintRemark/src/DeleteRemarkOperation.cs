/*
 * Undoes and redoes deleting a remark: redo hides it and clears HasRemark, and undo sets HasRemark
 * again and shows the remark only if it was visible when the operation was built.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Remark;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 删除备注的撤销重做
/// </summary>
public class DeleteRemarkOperation:RemarkOperation
{

    /// <summary>
    /// 删除元素的时候备注是否可见
    /// </summary>
    private readonly bool _isShowed;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="remarkControl"></param>
    /// <param name="slide"></param>
    public DeleteRemarkOperation(RemarkControl remarkControl, Slide slide) : base(remarkControl, slide)
    {
        // Read once at construction, so the operation has to be created before the remark is
        // hidden; built afterwards, undo would leave the remark hidden.
        _isShowed = remarkControl.Remark.IsShowed;
    }

    protected override void OnUndo()
    {
        RemarkControl.HasRemark = true;
        if (_isShowed)
        {
            RemarkControl.Remark.ShowAndSelect();
        }
    }

    protected override void OnRedo()
    {
        RemarkControl.Remark.IsShowed = false;
        RemarkControl.HasRemark = false;
    }
}
