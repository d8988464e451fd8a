namespace Sytazo.Windows.Notifications
{
    /// <summary>
    /// 内容对话框的结果
    /// </summary>
    public enum ContentDialogResult
    {
        /// <summary>
        /// 未选择（关闭）
        /// </summary>
        None,

        /// <summary>
        /// 主按钮
        /// </summary>
        Primary,

        /// <summary>
        /// 次按钮
        /// </summary>
        Secondary,
    }
}
