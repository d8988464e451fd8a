using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.ElementVariantManagement.Storage
{
    [SaveInfoContract("ElementVariant", Description = "元素形态")]
    public class ElementVariantExtensionSaveInfo : SaveInfo { }
}
