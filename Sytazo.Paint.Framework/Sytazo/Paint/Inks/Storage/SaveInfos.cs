// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.Paint.Inks.Storage
{
    /// <summary>
    /// Files record only the contract string "BeautifiedInk", so renaming the class keeps documents
    /// readable but changing the string does not.
    /// </summary>
    [SaveInfoContract("BeautifiedInk", Description = "美化笔")]
    public class BeautifiedInkSaveInfo : SaveInfo { }

    [SaveInfoContract("Ink")]
    public class HardPenInkSaveInfo : SaveInfo { }

    [SaveInfoContract("ImageInk", Description = "图案笔")]
    public class ImageInkSaveInfo : SaveInfo { }

    /// <summary>
    /// The description repeats ImageInk's; only Name serves as a lookup key, so the two do not
    /// clash.
    /// </summary>
    [SaveInfoContract("RoadInk", Description = "图案笔")]
    public class RoadInkSaveInfo : SaveInfo { }
}
