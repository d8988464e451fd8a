// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.PptxToEnbx.Converters.ElementConverters
{
    [SaveInfoContract("PictureBlackWhiteEffect", Description = "图片Black/WhiteEffect特效对应的存储信息")]
    public class PictureBlackWhiteEffectSaveInfo : SaveInfo { }

    [SaveInfoContract("PictureDuotoneEffect", Description = "图片双色调特效对应的存储信息")]
    public class PictureDuotoneEffectSaveInfo : SaveInfo { }

    [SaveInfoContract("PictureEffect", Description = "图片特效对应的存储信息")]
    public class PictureEffectSaveInfo : SaveInfo { }

    [SaveInfoContract("PictureGrayScaleEffect", Description = "图片灰度特效对应的存储信息")]
    public class PictureGrayScaleEffectSaveInfo : SaveInfo { }

    [SaveInfoContract("PictureLuminanceEffect", Description = "图片Luminance特效对应的存储信息")]
    public class PictureLuminanceEffectSaveInfo : SaveInfo { }

    [SaveInfoContract("PictureReplaceColors", Description = "图片颜色替换")]
    public class PictureReplaceColorsSaveInfo : SaveInfo { }

    [SaveInfoContract("PictureReplaceColorInfo", Description = "图片单个颜色替换信息")]
    public class PictureReplaceColorInfoSaveInfo : SaveInfo { }
}
