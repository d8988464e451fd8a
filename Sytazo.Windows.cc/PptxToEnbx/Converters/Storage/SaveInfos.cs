// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.PptxToEnbx.Converters.Storage
{
    [SaveInfoContract("ComPptCompensationElementExtension", Description = "进行 COM 截图补偿的元素扩展")]
    public class ComPptCompensationElementExtensionSaveInfo : SaveInfo { }

    [SaveInfoContract("ElementPptxOriginId", Description = "元素在 Pptx 里面使用的原始 Id 值")]
    public class ElementPptxOriginIdExtension : SaveInfo { }

    [SaveInfoContract("MediaTrimExtension")]
    public class MediaTrimExtension : SaveInfo { }

    [SaveInfoContract("PictureSourceExtension", Description = "原图信息")]
    public class PictureSourceExtension : SaveInfo { }

    [SaveInfoContract("PictureScaleClip", Description = "图片各个方向按照比例裁剪")]
    public class PictureSourceRectangleScaleClipExtension : SaveInfo { }

    [SaveInfoContract("PptxToEnbxChartGraphicFrameElementAddition", Description = "图表元素在 PptxToEnbx 的附加的属性")]
    public class PptxToEnbxChartGraphicFrameElementAdditionExtension : SaveInfo { }

    [SaveInfoContract("PptxToEnbxElementAddition", Description = "元素在 PptxToEnbx 的附加的属性")]
    public class PptxToEnbxElementAdditionExtension : SaveInfo { }

    [SaveInfoContract("ShapeWithTextToGroupShapeSaveInfo", Description = "形状带文本转为组合的标识属性")]
    public class ShapeWithTextToGroupShapeSaveInfoExtension : SaveInfo { }

    [SaveInfoContract("SlidePptxOriginIdExtension", Description = "页面在 Pptx 里面使用的原始 Id 值")]
    public class SlidePptxOriginIdExtension : SaveInfo { }

    [SaveInfoContract("BoardPptxExtension", Description = "对应在 Pptx 文档里面的画布的值，用于后续做补偿使用")]
    public class BoardPptxExtension : SaveInfo { }

    [SaveInfoContract("TextBodyPropertyMarginInset", Description = "文本边距")]
    public class TextBodyPropertyMarginInsetExtension : SaveInfo { }
}
