using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.Hyperlinks
{
    [SaveInfoContract("ENElementHyperlink", Description = "元素超链接扩展存储")]
    public class EasiNoteElementHyperlinkExtensionSaveInfo : SaveInfo { }
}
