// 课件文档中存储的类型：契约名写入文件，与 003 StorageStartup.GetAllSaveInfo 的登记一致；只有程序用到的成员。
using Sytazo.Storage;

namespace Sytazo.Windows.TextEditorPlus.Extensions.SupportedExtChars
{
    /// <summary>
    /// Declares no members of its own; the attribute only ties this type to its contract string.
    /// </summary>
    [SaveInfoContract("ImageCharSaveInfo", Description = "图片扩展字符的存储，用于放在文本框里面将图片当成字符")]
    public class ImageCharSaveInfo : SaveInfo { }
}
