using Sytazo.Paint.Framework;
using Sytazo.Paint.Framework.Operations;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 批注模块的撤销重做基础类
/// </summary>
public abstract class RemarkOperation:ElementOperation
{
    /// <summary>
    /// 批注控件
    /// </summary>
    protected readonly RemarkControl RemarkControl;

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="remarkControl"></param>
    /// <param name="slide"></param>
    protected RemarkOperation(RemarkControl remarkControl, Slide slide) : base(slide)
    {
        // Every derived undo and redo acts on this control and its Remark. The slide goes to the
        // base operation.
        RemarkControl = remarkControl;
    }
}
