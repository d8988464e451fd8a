using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.InkEffect
{
    [SaveInfoContract("EffectInkExtenstion")]
    public class EffectInkExtenstionSaveInfo : SaveInfo { }
}
