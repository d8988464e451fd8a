// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.Storage.ExtraInfo
{
    /// <summary>
    /// The attribute's string is what gets stored, and here it differs from the class name, so
    /// renaming the class leaves the stored name unchanged.
    /// </summary>
    [SaveInfoContract("CoursewareSourceTraceInfo", Description = "课件溯源追踪信息")]
    public class CoursewareSourceTraceSaveInfo : SaveInfo { }

    /// <summary>
    /// Description is optional on the attribute, and this contract has none.
    /// </summary>
    [SaveInfoContract("DocumentEditTrace")]
    public class DocumentEditTraceInfo : SaveInfo { }

    [SaveInfoContract("DocumentCompatible", Description = "文档兼容性设置")]
    public class DocumentCompatibleExtraInfo : SaveInfo { }

    [SaveInfoContract("DocumentExtraInfo", Description = "课件额外的描述信息")]
    public class DocumentExtraSaveInfo : SaveInfo { }
}
