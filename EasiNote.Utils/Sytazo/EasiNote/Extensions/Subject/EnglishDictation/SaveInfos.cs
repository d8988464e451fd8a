// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.Subject.EnglishDictation
{
    /// <summary>
    /// Stored as DictationCard although the class is EnglishDictationCardSaveInfo;
    /// ChineseDictationCard below keeps its language prefix.
    /// </summary>
    [SaveInfoContract("DictationCard", Description = "英语听写卡")]
    public class EnglishDictationCardSaveInfo : SaveInfo { }

    /// <summary>
    /// A separate contract from DictationCard; neither name is derived from the other.
    /// </summary>
    [SaveInfoContract("ChineseDictationCard", Description = "语文听写卡")]
    public class ChineseDictationCardSaveInfo : SaveInfo { }

    /// <summary>
    /// TeachingMaterial and the Dictation contracts below match their class names minus the
    /// SaveInfo suffix.
    /// </summary>
    [SaveInfoContract("TeachingMaterial", Description = "所选教材信息")]
    public class TeachingMaterialSaveInfo : SaveInfo { }

    [SaveInfoContract("DictationUnit", Description = "听写单元信息")]
    public class DictationUnitSaveInfo : SaveInfo { }

    [SaveInfoContract("DictationWord", Description = "听写单词信息")]
    public class DictationWordSaveInfo : SaveInfo { }

    [SaveInfoContract("DictationSetting", Description = "听写卡设置信息")]
    public class DictationSettingSaveInfo : SaveInfo { }
}
