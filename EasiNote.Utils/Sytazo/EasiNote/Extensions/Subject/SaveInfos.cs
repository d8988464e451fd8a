// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.Subject
{
    /// <summary>
    /// Like MathFormulaCharSaveInfo below, the string keeps the full class name including SaveInfo;
    /// no class in this file adds members.
    /// </summary>
    [SaveInfoContract("ChemicalFormulaCharSaveInfo")]
    public class ChemicalFormulaCharSaveInfo : SaveInfo { }

    /// <summary>
    /// HanziCard and HanziInfo are separate contracts; the class for HanziInfo is HanziSaveInfo.
    /// </summary>
    [SaveInfoContract("HanziCard")]
    public class HanziCardSaveInfo : SaveInfo { }

    [SaveInfoContract("HanziInfo", Description = "单个汉字的存储信息")]
    public class HanziSaveInfo : SaveInfo { }

    /// <summary>
    /// Stored as Pronounce, unrelated to the class name ResourceSaveInfo.
    /// </summary>
    [SaveInfoContract("Pronounce")]
    public class ResourceSaveInfo : SaveInfo { }

    [SaveInfoContract("PinyinCard")]
    public class PinyinCardSaveInfo : SaveInfo { }

    /// <summary>
    /// This class, PinyinInfo, lacks the SaveInfo suffix, and its name equals its contract string.
    /// </summary>
    [SaveInfoContract("PinyinInfo", Description = "单个拼音的存储信息")]
    public class PinyinInfo : SaveInfo { }

    /// <summary>
    /// RuledPaper is the contract name; a RuledPaper element class also exists in SubjectElements.
    /// </summary>
    [SaveInfoContract("RuledPaper")]
    public class RuledPaperSaveInfo : SaveInfo { }

    /// <summary>
    /// Contract GeographyModel, while the class adds Element.
    /// </summary>
    [SaveInfoContract("GeographyModel", Description = "地理模型")]
    public class GeographyModelElementSaveInfo : SaveInfo { }

    [SaveInfoContract("Tag")]
    public class TagSaveInfo : SaveInfo { }

    /// <summary>
    /// Another contract whose string keeps the SaveInfo suffix.
    /// </summary>
    [SaveInfoContract("MathFormulaCharSaveInfo")]
    public class MathFormulaCharSaveInfo : SaveInfo { }

    /// <summary>
    /// MathFormula, ChemicalFormula and ScienceFormula are separate from the CharSaveInfo contracts
    /// above.
    /// </summary>
    [SaveInfoContract("ScienceFormula")]
    public class ScienceFormulaSaveInfo : SaveInfo { }

    [SaveInfoContract("MathFormula")]
    public class MathFormulaSaveInfo : SaveInfo { }

    [SaveInfoContract("ChemicalFormula")]
    public class ChemicalFormulaSaveInfo : SaveInfo { }

    [SaveInfoContract("MathFunction")]
    public class MathFunctionSaveInfo : SaveInfo { }

    [SaveInfoContract("MathExpression")]
    public class MathExpressionSaveInfo : SaveInfo { }

    /// <summary>
    /// GeometryElement and Geometry are different contracts, mapped to GeometryElementSaveInfo and
    /// GeometrySaveInfo.
    /// </summary>
    [SaveInfoContract("GeometryElement", Description = "几何")]
    public class GeometryElementSaveInfo : SaveInfo { }

    [SaveInfoContract("Curve")]
    public class CurveSaveInfo : SaveInfo { }

    [SaveInfoContract("Geometry")]
    public class GeometrySaveInfo : SaveInfo { }

    [SaveInfoContract("Angle")]
    public class AngleSaveInfo : SaveInfo { }

    [SaveInfoContract("Paint")]
    public class PaintSaveInfo : SaveInfo { }

    [SaveInfoContract("Mark")]
    public class MarkSaveInfo : SaveInfo { }

    /// <summary>
    /// The point, line, arc and ellipse contracts below each match their class names minus the
    /// suffix.
    /// </summary>
    [SaveInfoContract("IdPoint")]
    public class IdPointSaveInfo : SaveInfo { }

    [SaveInfoContract("IntersectionPoint")]
    public class IntersectionPointSaveInfo : SaveInfo { }

    [SaveInfoContract("LineGeometry")]
    public class LineGeometrySaveInfo : SaveInfo { }

    [SaveInfoContract("ArcGeometry")]
    public class ArcGeometrySaveInfo : SaveInfo { }

    [SaveInfoContract("EllipseGeometry")]
    public class EllipseGeometrySaveInfo : SaveInfo { }

    [SaveInfoContract("PaintPathNode")]
    public class PaintPathNodeSaveInfo : SaveInfo { }

    [SaveInfoContract("LineIntersectionAngle")]
    public class LineIntersectionAngleSaveInfo : SaveInfo { }

    /// <summary>
    /// The class adds Element to the stored name OnlineDocument; SolarSystem does the same.
    /// </summary>
    [SaveInfoContract("OnlineDocument", Description = "在线文档")]
    public class OnlineDocumentElementSaveInfo : SaveInfo { }

    [SaveInfoContract("SolarSystem", Description = "星系模型")]
    public class SolarSystemElementSaveInfo : SaveInfo { }

    /// <summary>
    /// SolarSystemPins and SolarSystemPin are two contracts that differ only by the final s, so a
    /// typo swaps them.
    /// </summary>
    [SaveInfoContract("SolarSystemPins")]
    public class SolarSystemPinsSaveInfo : SaveInfo { }

    [SaveInfoContract("SolarSystemPin")]
    public class SolarSystemPinSaveInfo : SaveInfo { }

    /// <summary>
    /// Texture and Resource match their class names minus the suffix.
    /// </summary>
    [SaveInfoContract("SolarSystemTexture")]
    public class SolarSystemTextureSaveInfo : SaveInfo { }

    [SaveInfoContract("SolarSystemResource")]
    public class SolarSystemResourceSaveInfo : SaveInfo { }
}
