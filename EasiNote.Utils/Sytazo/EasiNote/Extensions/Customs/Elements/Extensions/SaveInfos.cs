using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.Customs.Elements.Extensions
{
    [SaveInfoContract("ElementSource", Description = "元素的来源信息")]
    public class PluginSourceContextSaveInfo : SaveInfo { }
}
