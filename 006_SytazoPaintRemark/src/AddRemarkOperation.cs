/*
 * Undoes and redoes adding a remark. Undo saves the element's current serialization, restores the
 * one given at construction, then hides the remark and clears HasRemark; redo reapplies the saved
 * serialization and shows the remark again.
 */
using Sytazo.Paint.Framework;
using Sytazo.Paint.Remark;
using Sytazo.Paint.Remark;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 添加到备注的撤销重做
/// </summary>
public class AddRemarkOperation:RemarkOperation
{
    /// <summary>
    /// 添加备注的元素的原始序列化
    /// </summary>
    private readonly ElementSaveInfo _oldSaveInfo;

    /// <summary>
    /// 添加备注的元素所产生备注后序列化
    /// </summary>
    private ElementSaveInfo _newSaveInfo;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="remarkControl"></param>
    /// <param name="slide"></param>
    /// <param name="oldSaveInfo"></param>
    public AddRemarkOperation(RemarkControl remarkControl,  ElementSaveInfo oldSaveInfo,Slide slide) : base(remarkControl, slide)
    {
        _oldSaveInfo = oldSaveInfo;
    }

    protected override void OnUndo()
    {
        if (_oldSaveInfo != null)
        {
            // Taken at undo time so redo can put back the remark-bearing state; if the old state
            // was null this stays null and redo skips the restore.
            _newSaveInfo = RemarkControl.GetElementSaveInfo();
            RemarkControl.SetElementSaveInfo(_oldSaveInfo);
        }

        RemarkControl.Remark.IsShowed = false;
        RemarkControl.HasRemark = false;
    }

    protected override void OnRedo()
    {
        if (_newSaveInfo != null)
        {
            RemarkControl.SetElementSaveInfo(_newSaveInfo);
        }
        RemarkControl.HasRemark = true;
        RemarkControl.Remark.ShowAndSelect();
    }
}
