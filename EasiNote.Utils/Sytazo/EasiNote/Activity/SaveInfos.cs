// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Activity
{
    /// <summary>
    /// Each class here is an empty SaveInfo subclass that carries only its contract name. The
    /// string identifies the type, not the class name. Every string appears once across this file
    /// and the view-model file.
    /// </summary>
    [SaveInfoContract("ChoiceActivityConfig")]
    public class ChoiceActivityConfigInfo : SaveInfo { }

    [SaveInfoContract("ChoiceQuestion")]
    public class ChoiceQuestion : SaveInfo { }

    [SaveInfoContract("OptionItem")]
    public class OptionItem : SaveInfo { }

    [SaveInfoContract("GapFillingConfig")]
    public class GapFillingActivityConfigInfo : SaveInfo { }

    [SaveInfoContract("StemContent")]
    public class StemContent : SaveInfo { }

    [SaveInfoContract("PlainContent")]
    public class PlainContent : SaveInfo { }

    [SaveInfoContract("FillingContent")]
    public class FillingContent : SaveInfo { }

    [SaveInfoContract("Stem")]
    public class Stem : SaveInfo { }

    [SaveInfoContract("FillingItem")]
    public class FillingItemInfo : SaveInfo { }

    [SaveInfoContract("Paragraph")]
    public class Paragraph : SaveInfo { }

    [SaveInfoContract("GroupCompetitionConfig")]
    public class GroupCompetitionActivityConfigInfo : SaveInfo { }

    [SaveInfoContract("GroupCompetitionItem")]
    public class GroupCompetitionItemInfo : SaveInfo { }

    [SaveInfoContract("JudgeConfig")]
    public class JudgeActivityConfigInfo : SaveInfo { }

    [SaveInfoContract("JudgeItem")]
    public class JudgeItemInfo : SaveInfo { }

    [SaveInfoContract("SuperClassifyResource")]
    public class SuperClassifyResourceItem : SaveInfo { }

    [SaveInfoContract("TextMatchConfig")]
    public class TextMatchActivityConfigInfo : SaveInfo { }

    [SaveInfoContract("TextMatchItem")]
    public class TextMatchItemInfo : SaveInfo { }

    /// <summary>
    /// The stored name ActivityItem and the class ActivityElementSaveInfo differ, so a search by
    /// only one of them misses the other.
    /// </summary>
    [SaveInfoContract("ActivityItem")]
    public class ActivityElementSaveInfo : SaveInfo { }

    [SaveInfoContract("ActivityCharSaveInfo")]
    public class ActivityCharSaveInfo : SaveInfo { }

    [SaveInfoContract("ElementRootCharSaveInfo")]
    public class ElementRootCharSaveInfo : SaveInfo { }

    [SaveInfoContract("ActivityLayout")]
    public class ActivityLayout : SaveInfo { }

    [SaveInfoContract("ActivityPlaceholder")]
    public class ActivityPlaceholder : SaveInfo { }

    /// <summary>
    /// The short contract names Content and Resource map to ActivityResourceContent and
    /// ActivityResourceItem.
    /// </summary>
    [SaveInfoContract("Content")]
    public class ActivityResourceContent : SaveInfo { }

    [SaveInfoContract("Resource")]
    public class ActivityResourceItem : SaveInfo { }

    [SaveInfoContract("ActivityResourceItemExtension")]
    public class ActivityResourceItemExtension : SaveInfo { }

    [SaveInfoContract("Activity")]
    public class ActivitySaveInfo : SaveInfo { }

    /// <summary>
    /// Description is optional. Most contracts here give only the name.
    /// </summary>
    [SaveInfoContract("ActivitySetting", Description = "课堂活动配置")]
    public class ActivitySetting : SaveInfo { }

    [SaveInfoContract("ClassifyConfig")]
    public class ClassifyActivityConfigInfo : SaveInfo { }

    [SaveInfoContract("Classify")]
    public class ClassifyInfo : SaveInfo { }

    /// <summary>
    /// The bare name Item belongs to ClassifyItemInfo, not to any other item class in this file.
    /// </summary>
    [SaveInfoContract("Item")]
    public class ClassifyItemInfo : SaveInfo { }

    [SaveInfoContract("HotspotInfo")]
    public class HotspotInfo : SaveInfo { }

    [SaveInfoContract("OnlineActivity")]
    public class OnlineActivitySaveInfo : SaveInfo { }

    [SaveInfoContract("AnnotationDataSaveInfo")]
    public class AnnotationDataSaveInfo : SaveInfo { }

    [SaveInfoContract("AnnotationEditorSaveInfo")]
    public class AnnotationEditorSaveInfo : SaveInfo { }

    /// <summary>
    /// The contract string must stay exactly as written, spelling included, because it is the
    /// stored name; ClassicalWorkEditorSaveInfo is only the class name.
    /// </summary>
    [SaveInfoContract("ClasssiWorksEditorSaveInfo")]
    public class ClassicalWorkEditorSaveInfo : SaveInfo { }

    [SaveInfoContract("ClassicalWorkElement")]
    public class ClassicalWorkElementSaveInfo : SaveInfo { }

    [SaveInfoContract("MaskDataSaveInfo")]
    public class MaskDataSaveInfo : SaveInfo { }

    [SaveInfoContract("EnglishWordCard")]
    public class EnglishWordCardSaveInfo : SaveInfo { }

    /// <summary>
    /// These four are separate from the Page-prefixed contracts below, and the forms differ:
    /// PhrasesInfo and SynonymsInfo here, PagePhraseInfo and PageSynonymInfo there.
    /// </summary>
    [SaveInfoContract("PhrasesInfo", Description = "词组信息")]
    public class PhraseSaveInfo : SaveInfo { }

    [SaveInfoContract("SemanticInfo", Description = "语义信息")]
    public class SemanticSaveInfo : SaveInfo { }

    [SaveInfoContract("SentenceInfo", Description = "例句信息")]
    public class SentenceSaveInfo : SaveInfo { }

    [SaveInfoContract("SynonymsInfo", Description = "近义词信息")]
    public class SynonymSaveInfo : SaveInfo { }

    /// <summary>
    /// Its Description text matches SemanticInfo's, so only the contract string tells the two
    /// apart.
    /// </summary>
    [SaveInfoContract("WordResourcePattern", Description = "语义信息")]
    public class EnglishWordResourcePattern : SaveInfo { }

    [SaveInfoContract("PagePhraseInfo", Description = "词组信息")]
    public class PagePhraseSaveInfo : SaveInfo { }

    [SaveInfoContract("PageSemanticInfo", Description = "释义信息")]
    public class PageSemanticSaveInfo : SaveInfo { }

    [SaveInfoContract("PageSentenceInfo", Description = "单词详情例句信息")]
    public class PageSentenceSaveInfo : SaveInfo { }

    [SaveInfoContract("PageSynonymInfo", Description = "近义词信息")]
    public class PageSynonymSaveInfo : SaveInfo { }

    [SaveInfoContract("VocabularyPage")]
    public class VocabularyPageSaveInfo : SaveInfo { }
}
