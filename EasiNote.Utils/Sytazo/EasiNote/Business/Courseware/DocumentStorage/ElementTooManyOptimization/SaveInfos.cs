using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.Courseware.DocumentStorage.ElementTooManyOptimization
{
    [SaveInfoContract("ShareElementFallbackExtension", Description = "共享的元素备用扩展")]
    public class ShareElementFallbackExtensionSaveInfo : SaveInfo { }
}
