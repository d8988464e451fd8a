using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.Customs.Elements.WebPresentationCard
{
    [SaveInfoContract("WebPresentationCard", Description = "通用web卡片元素")]
    public class WebPresentationCardSaveInfo : SaveInfo { }

    [SaveInfoContract("WebPresentationCard2", Description = "通用web卡片元素")]
    public class WebPresentationCardSaveInfo2 : SaveInfo { }
}
