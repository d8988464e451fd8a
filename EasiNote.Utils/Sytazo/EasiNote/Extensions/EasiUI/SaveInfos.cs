// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.EasiUI
{
    /// <summary>
    /// Contract EasiDesigner, matching the class name minus the suffix.
    /// </summary>
    [SaveInfoContract("EasiDesigner", Description = "EasiUI 设计器")]
    public class EasiDesignerSaveInfo : SaveInfo { }

    /// <summary>
    /// Stored as EasiControl though the class is EasiProxySaveInfo; look up by the string.
    /// </summary>
    [SaveInfoContract("EasiControl", Description = "EasiUI 控件或组件")]
    public class EasiProxySaveInfo : SaveInfo { }
}
