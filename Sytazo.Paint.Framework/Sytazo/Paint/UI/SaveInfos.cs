using Sytazo.Storage;

namespace Sytazo.Paint.UI
{
    [SaveInfoContract("View", Description = "用户界面")]
    public class UIContainerSaveInfo : SaveInfo { }
}
