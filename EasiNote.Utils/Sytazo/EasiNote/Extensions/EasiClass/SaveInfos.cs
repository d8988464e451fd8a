using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.EasiClass
{
    [SaveInfoContract("EasiClassTestCard", Description = "易测验卡片")]
    public class EasiClassTestCardSaveInfo : SaveInfo { }
}
