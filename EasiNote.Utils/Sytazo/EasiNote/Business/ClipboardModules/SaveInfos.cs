using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.ClipboardModules
{
    [SaveInfoContract("ExtendedElementCollection", Description = "扩展元素存储集合")]
    public class ExtendedElementSaveInfoCollection : SaveInfo { }

    [SaveInfoContract("ExtendedSlideCollection", Description = "扩展页面存储集合")]
    public class ExtendedSlideSaveInfoCollection : SaveInfo { }
}
