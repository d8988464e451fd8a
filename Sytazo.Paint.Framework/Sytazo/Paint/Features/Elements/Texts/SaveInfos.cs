using Sytazo.Storage;

namespace Sytazo.Paint.Features.Elements.Texts
{
    [SaveInfoContract("Placeholder", Description = "页面占位符")]
    public class PlaceholderSaveInfo : SaveInfo { }

    [SaveInfoContract("TextPlaceholder", Description = "文本占位符")]
    public class TextPlaceholderSaveInfo : SaveInfo { }
}
