using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.PaidResources.Storage
{
    [SaveInfoContract("PaidResource", Description = "付费资源的附加信息")]
    public class PaidResourceExtensionSaveInfo : SaveInfo { }
}
