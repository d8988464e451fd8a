using Sytazo.Storage;

namespace Sytazo.Windows.TextEditorPlus.Extensions.SupportedExtChars
{
    [SaveInfoContract("ImageCharSaveInfo", Description = "图片扩展字符的存储，用于放在文本框里面将图片当成字符")]
    public class ImageCharSaveInfo : SaveInfo { }
}
