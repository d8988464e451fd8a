using Sytazo.Storage;

namespace Sytazo.Paint
{
    [SaveInfoContract("SlideLayout", Description = "页面布局")]
    public class SlideLayoutSaveInfo : SaveInfo { }

    [SaveInfoContract("Layout", Description = "布局")]
    public class LayoutSaveInfo : SaveInfo { }

    [SaveInfoContract("PlaceholderMap")]
    public class PlaceholderMap : SaveInfo { }
}
