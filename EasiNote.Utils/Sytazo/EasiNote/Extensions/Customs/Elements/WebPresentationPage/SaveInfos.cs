using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.Customs.Elements.WebPresentationPage
{
    [SaveInfoContract("WebPresentationPage", Description = "通用 Web 整页元素")]
    public class WebPresentationPageSaveInfo : SaveInfo { }
}
