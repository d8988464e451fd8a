/*
 * Undoes and redoes resetting a remark's placement using two snapshots of transform and location
 * given at construction. Redo detaches the remark and applies the new snapshot; undo reattaches it
 * and applies the old one. Both directions end with ShowAndSelect.
 */
using System.Windows;
using System.Windows.Media;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 重置备注的撤销重做
/// </summary>
public class ResetRemarkOperation:RemarkOperation
{
    /// <summary>
    /// 重置备注之前的相关属性
    /// </summary>
    private readonly RemarkRemarkResetInfo _oldResetInfo;

    /// <summary>
    /// 重置备注之后的相关属性
    /// </summary>
    private readonly RemarkRemarkResetInfo _newResetInfo;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="remarkControl"></param>
    /// <param name="oldResetInfo"></param>
    /// <param name="newResetInfo"></param>
    /// <param name="slide"></param>
    public ResetRemarkOperation(RemarkControl remarkControl, RemarkRemarkResetInfo oldResetInfo,
        RemarkRemarkResetInfo newResetInfo, Slide slide) : base(remarkControl, slide)
    {
        _oldResetInfo = oldResetInfo;
        _newResetInfo = newResetInfo;
    }

    protected override void OnUndo()
    {
        RemarkControl.Remark.IsAttached = true;
        // Neither snapshot is null-checked, so both must be supplied at construction; undo reads
        // only the old one and redo only the new one.
        RemarkControl.Remark.Transform=_oldResetInfo.Transform;
        RemarkControl.Remark.Location = _oldResetInfo.Point;
        RemarkControl.Remark.ShowAndSelect();

    }

    protected override void OnRedo()
    {
        RemarkControl.Remark.IsAttached = false;
        RemarkControl.Remark.Transform=_newResetInfo.Transform;
        RemarkControl.Remark.Location = _newResetInfo.Point;
        RemarkControl.Remark.ShowAndSelect();
    }
}
