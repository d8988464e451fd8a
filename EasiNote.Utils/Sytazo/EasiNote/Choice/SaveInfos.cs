using Sytazo.Storage;

namespace Sytazo.EasiNote.Choice
{
    [SaveInfoContract("ChoiceResourcesExtension")]
    public class ChoiceResourcesExtensionSaveInfo : SaveInfo { }

    [SaveInfoContract("PlayedAnimation")]
    public class PlayedAnimationSaveInfo : SaveInfo { }

    [SaveInfoContract("PlayingAnimation")]
    public class PlayingAnimationSaveInfo : SaveInfo { }

    [SaveInfoContract("QuestionedAnimation")]
    public class QuestionedAnimationSaveInfo : SaveInfo { }
}
