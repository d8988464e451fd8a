// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.AITools
{
    /// <summary>
    /// Contract name AIToolButton; the class adds no members to SaveInfo.
    /// </summary>
    [SaveInfoContract("AIToolButton")]
    public class AIToolButtonSaveInfo : SaveInfo { }

    [SaveInfoContract("AIToolCard")]
    public class AIToolCardSaveInfo : SaveInfo { }

    /// <summary>
    /// Separate from the button and card contracts despite the shared prefix.
    /// </summary>
    [SaveInfoContract("AITool")]
    public class AIToolSaveInfo : SaveInfo { }
}
