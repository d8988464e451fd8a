using Sytazo.Storage;

namespace Sytazo.EasiNote.Business
{
    [SaveInfoContract("ElementEffects")]
    public class ElementEffectsExtensionSaveInfo : SaveInfo { }

    [SaveInfoContract("SlideNote")]
    public class SlideNoteSaveInfo : SaveInfo { }
}
