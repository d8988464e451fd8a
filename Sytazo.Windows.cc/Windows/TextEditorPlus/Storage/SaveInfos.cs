// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.Windows.TextEditorPlus.Storage
{
    /// <summary>
    /// Every type below is empty and only ties a SaveInfo subclass to a contract string through the
    /// attribute.
    /// </summary>
    [SaveInfoContract("AutoNumber", Description = "自动项目符号")]
    public class AutoNumberSaveInfo : SaveInfo { }

    [SaveInfoContract("LineProperty")]
    public class LineSaveInfo : SaveInfo { }

    [SaveInfoContract("TextMarker", Description = "文本项目符号")]
    public class MarkerSaveInfo : SaveInfo { }

    /// <summary>
    /// ParagraphSaveInfo is registered as TextLine and RunSaveInfo as TextRun, so these contract
    /// strings do not follow the class names.
    /// </summary>
    [SaveInfoContract("TextLine")]
    public class ParagraphSaveInfo : SaveInfo { }

    [SaveInfoContract("TextRun")]
    public class RunSaveInfo : SaveInfo { }

    /// <summary>
    /// The effect contracts from TextFill to TextShadow all start with Text, while their class
    /// names end in EffectSaveInfo.
    /// </summary>
    [SaveInfoContract("TextFill", Description = "填充")]
    public class FillEffectSaveInfo : SaveInfo { }

    [SaveInfoContract("TextFrame", Description = "边框")]
    public class FrameEffectSaveInfo : SaveInfo { }

    [SaveInfoContract("TextHalo", Description = "发光")]
    public class HaloEffectSaveInfo : SaveInfo { }

    [SaveInfoContract("TextPerspective", Description = "透视")]
    public class PerspectiveEffectSaveInfo : SaveInfo { }

    [SaveInfoContract("TextReflection", Description = "映像")]
    public class ReflectionEffectSaveInfo : SaveInfo { }

    [SaveInfoContract("TextShadow", Description = "阴影")]
    public class ShadowEffectSaveInfo : SaveInfo { }
}
