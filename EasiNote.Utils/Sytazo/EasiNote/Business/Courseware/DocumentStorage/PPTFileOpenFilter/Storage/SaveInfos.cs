// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.Courseware.DocumentStorage.PPTFileOpenFilter.Storage
{
    /// <summary>
    /// The contract strings here often differ from the class names; for example,
    /// AdjustValueSaveInfo is stored as ShapeAdjustValue.
    /// </summary>
    [SaveInfoContract("CustomGeometryInfoExtension")]
    public class CustomGeometryInfoExtensionSaveInfo : SaveInfo { }

    [SaveInfoContract("ShapeGuide")]
    public class ShapeGuideSaveInfo : SaveInfo { }

    [SaveInfoContract("ShapeAdjustValue")]
    public class AdjustValueSaveInfo : SaveInfo { }

    [SaveInfoContract("ShapeGuidePath")]
    public class ShapeGuidePathSaveInfo : SaveInfo { }

    /// <summary>
    /// PathMoveTo through PathClose are six contracts that share the Path prefix; renaming any of
    /// these strings changes what is written to the file.
    /// </summary>
    [SaveInfoContract("PathMoveTo")]
    public class MoveToSaveInfo : SaveInfo { }

    [SaveInfoContract("PathLineTo")]
    public class LineToSaveInfo : SaveInfo { }

    [SaveInfoContract("PathCubicBezierCurveTo")]
    public class CubicBezierCurveToSaveInfo : SaveInfo { }

    [SaveInfoContract("PathQuadraticBezierCurveTo")]
    public class QuadraticBezierCurveToSaveInfo : SaveInfo { }

    [SaveInfoContract("PathArcTo")]
    public class ArcToSaveInfo : SaveInfo { }

    [SaveInfoContract("PathClose")]
    public class CloseSaveInfo : SaveInfo { }

    [SaveInfoContract("PathElement")]
    public class PathElementSaveInfo : SaveInfo { }

    [SaveInfoContract("TextBounds")]
    public class TextBoundsSaveInfo : SaveInfo { }

    /// <summary>
    /// ImageBrushTile and PatternFillBrush drop the Extension suffix that their class names carry.
    /// </summary>
    [SaveInfoContract("ImageBrushTile")]
    public class ImageBrushTileExtensionSaveInfo : SaveInfo { }

    [SaveInfoContract("PatternFillBrush")]
    public class PatternFillBrushExtensionSaveInfo : SaveInfo { }

    /// <summary>
    /// This is the only class here whose name lacks the SaveInfo suffix, yet it derives from
    /// SaveInfo like the rest, and it alone carries a Description.
    /// </summary>
    [SaveInfoContract("PptElement", Description = "从 PPT 转过来元素的信息")]
    public class PptElementExtension : SaveInfo { }
}
