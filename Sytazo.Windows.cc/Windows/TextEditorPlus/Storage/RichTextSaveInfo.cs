using Sytazo.Storage;

namespace Sytazo.Windows.TextEditorPlus.Storage
{
    /// <summary>
    /// 富文本的存储信息
    /// </summary>
    [SaveInfoContract("RichText", Description = "富文本")]
    public class RichTextSaveInfo : SaveInfo
    {
        /// <summary>
        /// 文本
        /// </summary>
        [SaveInfoMember("Text", Description = "文本")]
        public string Text { get; set; } = string.Empty;
    }
}
