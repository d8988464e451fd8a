// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.ElementTree
{
    /// <summary>
    /// Contract MindElementTree maps to ElementTreeSaveInfo; the Mind prefix exists only in the
    /// string.
    /// </summary>
    [SaveInfoContract("MindElementTree", Description = "元素图谱")]
    public class ElementTreeSaveInfo : SaveInfo { }

    /// <summary>
    /// MindElementNode likewise maps to ElementNodeSaveInfo.
    /// </summary>
    [SaveInfoContract("MindElementNode", Description = "单个元素节点")]
    public class ElementNodeSaveInfo : SaveInfo { }
}
