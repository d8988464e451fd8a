using Sytazo.Paint.Framework;
using Sytazo.Storage;
using Sytazo.Windows.TextEditorPlus.Storage;

namespace Sytazo.Paint.Remark;

/// <summary>
/// 批注元素的序列化
/// </summary>
[SaveInfoContract("Remark", Description = "备注")]
public class RemarkSaveInfo:ElementSaveInfo
{
    /// <summary>
    /// 标题
    /// </summary>
    [SaveInfoMember("Title", Description = "标题")]
    public RichTextSaveInfo Title { get; set; }

    /// <summary>
    /// 文本
    /// </summary>
    [SaveInfoMember("Content", Description = "内容")]
    public RichTextSaveInfo Content { get; set; }

    /// <summary>
    /// 是否跟父级元素断开连接
    /// </summary>
    [SaveInfoMember("IsAttached", Description = "是否跟父元素断开联系")]
    public bool IsAttached { get; set; }

    /// <summary>
    /// 是否显示
    /// </summary>
    [SaveInfoMember("IsShowed", Description = "是否显示")]
    public bool IsShowed { get; set; }
}
