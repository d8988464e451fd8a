// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.EasiNote.Choice
{
    [SaveInfoContract("ChoiceResourcesExtension")]
    public class ChoiceResourcesExtensionSaveInfo : SaveInfo { }

    /// <summary>
    /// Played, playing and questioned animations each have their own contract, so the three states
    /// are stored under separate names.
    /// </summary>
    [SaveInfoContract("PlayedAnimation")]
    public class PlayedAnimationSaveInfo : SaveInfo { }

    [SaveInfoContract("PlayingAnimation")]
    public class PlayingAnimationSaveInfo : SaveInfo { }

    [SaveInfoContract("QuestionedAnimation")]
    public class QuestionedAnimationSaveInfo : SaveInfo { }
}
