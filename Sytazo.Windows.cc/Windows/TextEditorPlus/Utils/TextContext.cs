namespace Sytazo.Windows.TextEditorPlus.Utils
{
    /// <summary>
    /// 文本编辑器的文本工具
    /// </summary>
    public static class TextContext
    {
        /// <summary>
        /// 文本的存储信息所登记的契约
        /// </summary>
        public static Sytazo.Storage.Core.SaveInfoManager SaveInfoManager { get; set; }

        /// <summary>
        /// 读写文本的存储信息所用的解析器
        /// </summary>
        public static Sytazo.Storage.ISaveInfoParser StorageParser { get; set; }

        /// <summary>
        /// 转为普通文本：换行统一为 "\r\n"，null 视为空文本
        /// </summary>
        public static string ConvertToNormalText(string text) =>
            text == null ? string.Empty : text.Replace("\r\n", "\n").Replace('\r', '\n').Replace("\n", "\r\n");
    }
}
