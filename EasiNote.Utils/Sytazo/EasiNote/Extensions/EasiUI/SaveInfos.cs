using Sytazo.Storage;

namespace Sytazo.EasiNote.Extensions.EasiUI
{
    [SaveInfoContract("EasiDesigner", Description = "EasiUI 设计器")]
    public class EasiDesignerSaveInfo : SaveInfo { }

    [SaveInfoContract("EasiControl", Description = "EasiUI 控件或组件")]
    public class EasiProxySaveInfo : SaveInfo { }
}
