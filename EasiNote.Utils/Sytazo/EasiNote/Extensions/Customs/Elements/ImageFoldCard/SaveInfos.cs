using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.Customs.Elements.ImageFoldCard
{
    [SaveInfoContract("ImageFoldCard")]
    public class ImageFoldCardSaveInfo : SaveInfo { }
}
