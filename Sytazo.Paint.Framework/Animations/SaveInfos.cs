using Sytazo.Storage;

namespace Sytazo.Paint.Framework.Animations
{
    [SaveInfoContract("Animation", Description = "动画", UniqueIdentifyMemberName = nameof(Id))]
    public class AnimationSaveInfo : SaveInfo
    {
        [SaveInfoMember("Id")]
        public string Id { get; set; }
    }

    [SaveInfoContract("AnimationAudioSaveInfo", Description = "动画音效")]
    public class AnimationAudioSaveInfo : SaveInfo { }
}
