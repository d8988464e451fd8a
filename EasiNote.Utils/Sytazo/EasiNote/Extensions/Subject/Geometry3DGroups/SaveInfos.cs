// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.Subject.Geometry3DGroups
{
    /// <summary>
    /// Unlike the other three contracts in this file, this one names PictureSaveInfo as its
    /// fallback type.
    /// </summary>
    [SaveInfoContract("Geometry3DGroup", Description = "立体几何组合体", FallbackSaveInfoType = typeof(Sytazo.Paint.Features.Storage.SaveInfo.PictureSaveInfo))]
    public class Geometry3DGroupSaveInfo : SaveInfo { }

    /// <summary>
    /// The Item, Camera and Params contracts match their class names minus the suffix.
    /// </summary>
    [SaveInfoContract("Geometry3DItem", Description = "几何体")]
    public class Geometry3DItemSaveInfo : SaveInfo { }

    [SaveInfoContract("Geometry3DCamera", Description = "相机")]
    public class Geometry3DCameraSaveInfo : SaveInfo { }

    [SaveInfoContract("Geometry3DParams", Description = "尺寸")]
    public class Geometry3DParamsSaveInfo : SaveInfo { }
}
