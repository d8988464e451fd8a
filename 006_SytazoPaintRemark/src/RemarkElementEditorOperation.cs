using Sytazo.Documents;
using Sytazo.Paint.Framework.Operations;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 批注元素编辑的撤销重做
/// </summary>
public class RemarkElementEditorOperation : SlideOperationBase
{
    /// <summary>
    /// 批注元素编辑的撤销重做操作
    /// </summary>
    private readonly IOperation _operation;

    /// <summary>
    /// 批注元素
    /// </summary>
    private readonly Element _element;

    /// <summary>
    /// 在其所在的页面能找到这个批注元素
    /// </summary>
    public Element Element { get { return _element; } }

    /// <summary>
    /// 构造函数
    /// </summary>
    /// <param name="slideId"></param>
    /// <param name="operation"></param>
    /// <param name="element"></param>
    public RemarkElementEditorOperation(string slideId, IOperation operation, Element element) : base(slideId)
    {
        // Both the slide id and the element are kept, so the history entry can locate the note
        // element on its slide.
        _operation = operation;
        SlideId = slideId;
        _element = element;
    }

    /// <summary>
    /// Redo and undo only forward to the wrapped editor operation.
    /// </summary>
    protected override void OnRedo()
    {
        _operation.Redo();
    }

    protected override void OnUndo()
    {
        _operation.Undo();
    }
}
