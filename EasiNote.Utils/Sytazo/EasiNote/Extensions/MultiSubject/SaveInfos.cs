// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.MultiSubject
{
    /// <summary>
    /// Contract HomeworkCard; like every class in this file, it adds no members to SaveInfo.
    /// </summary>
    [SaveInfoContract("HomeworkCard")]
    public class HomeworkCardSaveInfo : SaveInfo { }

    /// <summary>
    /// Stored as NoBookExperiment, matching the class name minus the suffix.
    /// </summary>
    [SaveInfoContract("NoBookExperiment", Description = "仿真实验")]
    public class NoBookExperimentSaveInfo : SaveInfo { }

    [SaveInfoContract("QuestionCard")]
    public class QuestionCardSaveInfo : SaveInfo { }

    /// <summary>
    /// QuestionBaseCard is a separate contract from QuestionCard above.
    /// </summary>
    [SaveInfoContract("QuestionBaseCard")]
    public class QuestionBaseCardSaveInfo : SaveInfo { }

    [SaveInfoContract("QuizzesCard", Description = "数学小测")]
    public class QuizzesCardSaveInfo : SaveInfo { }

    /// <summary>
    /// The string is BeautyScience, without the Card that the class name has.
    /// </summary>
    [SaveInfoContract("BeautyScience", Description = "美丽科学")]
    public class BeautyScienceCardSaveInfo : SaveInfo { }

    /// <summary>
    /// TeachingDrawingBoardCard keeps Card while the class name drops it.
    /// </summary>
    [SaveInfoContract("TeachingDrawingBoardCard")]
    public class TeachingDrawingBoardSaveInfo : SaveInfo { }
}
