namespace Sytazo.Windows.TextEditorPlus
{
    /// <summary>
    /// 文本编辑器的粘贴方式
    /// </summary>
    public enum PasteType
    {
        /// <summary>
        /// 按画布的方式粘贴：只粘贴文本，图片等其它内容留给画布
        /// </summary>
        Canvas,
    }
}
