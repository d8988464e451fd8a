// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.Paint.Framework.Animations
{
    /// <summary>
    /// The contract name is what gets written into the document. Id is the member that identifies
    /// each animation.
    /// </summary>
    [SaveInfoContract("Animation", Description = "动画", UniqueIdentifyMemberName = nameof(Id))]
    public class AnimationSaveInfo : SaveInfo
    {
        /// <summary>
        /// Stored under the member name Id.
        /// </summary>
        [SaveInfoMember("Id")]
        public string Id { get; set; }
    }

    /// <summary>
    /// This contract names no identifying member.
    /// </summary>
    [SaveInfoContract("AnimationAudioSaveInfo", Description = "动画音效")]
    public class AnimationAudioSaveInfo : SaveInfo { }
}
