// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.Paint.Features.Storage.SaveInfo
{
    /// <summary>
    /// Each base type is written as global::Sytazo.Storage.SaveInfo because this namespace itself
    /// ends in SaveInfo; here the bare name would resolve to the namespace instead of the base
    /// class. Every body is empty, so each type serves only to register its contract string, and
    /// that string, not the class name, is what a stored document refers to.
    /// </summary>
    [SaveInfoContract("Geometry3D", Description = "立体几何")]
    public class Geometry3DSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Surface", Description = "立体几何表面")]
    public class SurfaceSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Edge", Description = "立体图形棱线")]
    public class EdgeSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Cube", Description = "立方体")]
    public class CubeSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Cylinder", Description = "圆柱体")]
    public class CylinderSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Cone", Description = "圆锥体")]
    public class ConeSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Prism", Description = "棱柱体")]
    public class PrismSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Pyramid", Description = "棱锥体")]
    public class PyramidSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Group", Description = "组合元素")]
    public class GroupSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Audio", Description = "音频")]
    public class AudioSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Video", Description = "视频")]
    public class VideoSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Picture", Description = "图片")]
    public class PictureSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("PictureStyle", Description = "图片样式")]
    public class PictureStyleSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("PictureRahmenStyle", Description = "图片的边框属性")]
    public class PictureRahmenStyleSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("PictureMetaData", Description = "图片的元数据")]
    public class PictureMetaData : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("PictureCroppingWithShape", Description = "通过形状裁剪图片对应的存储信息")]
    public class PictureCroppingWithShapeSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("ShapePath", Description = "形状的绘制路径信息")]
    public class ShapePathSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Shape", Description = "形状")]
    public class ShapeSaveInfo : global::Sytazo.Storage.SaveInfo { }

    /// <summary>
    /// Line, Arrow, PenSetting and the extension contracts below give only a contract name; the
    /// attribute accepts it without a Description.
    /// </summary>
    [SaveInfoContract("Line")]
    public class LineSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Arrow")]
    public class ArrowSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("Mirror", Description = "镜像信息")]
    public class MirrorSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("ShapePaint", Description = "填充信息")]
    public class ShapePaintSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("PenSetting")]
    public class PenSettingSaveInfo : global::Sytazo.Storage.SaveInfo { }

    /// <summary>
    /// Names ending in Extension are separate contracts from their plain counterparts, such as Line
    /// and LineExtension, Arrow and ArrowExtension, and PenSetting and PenSettingExtension, so each
    /// pair means two distinct stored entries.
    /// </summary>
    [SaveInfoContract("SlideAnimationExtension")]
    public class SlideAnimationExtensionSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("ElementAnimationExtension")]
    public class ElementAnimationExtensionSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("LineExtension")]
    public class LineExtensionSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("ArrowExtension")]
    public class ArrowExtensionSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("PenSettingExtension")]
    public class PenSettingExtensionSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("ShapePathsExtension")]
    public class ShapePathsExtensionSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("SlideAnimationAudioExtension")]
    public class SlideAnimationAudioExtensionSaveInfo : global::Sytazo.Storage.SaveInfo { }

    [SaveInfoContract("TextTempExtension")]
    public class TextTempExtensionSaveInfo : global::Sytazo.Storage.SaveInfo { }
}
