using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.Themes
{
    [SaveInfoContract("ThemeForBoard")]
    public class BoardThemeSaveInfo : SaveInfo { }

    [SaveInfoContract("ThemeForSlide")]
    public class SlideThemeSaveInfo : SaveInfo { }
}
