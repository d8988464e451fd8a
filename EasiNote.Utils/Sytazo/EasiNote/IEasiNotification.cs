namespace Sytazo.EasiNote
{
    /// <summary>
    /// EasiNote 的通知入口，由 <see cref="EN.Notification"/> 提供；
    /// 消息窗口与内容对话框由 Sytazo.GurnetUI.EasiNote 中的 EasiNotificationExtensions 扩展
    /// </summary>
    public interface IEasiNotification
    {
        /// <summary>
        /// 显示一条短暂的提示
        /// </summary>
        void ShowToast(string message);
        /// 在 <paramref name="owner"/> 上显示一条警告提示
        /// </summary>
        void ShowWarningToast(string message, System.Windows.Window? owner = null);

        /// <summary>
        /// 在 <paramref name="owner"/> 上显示一条成功提示
        /// </summary>
        void ShowSuccessfulToast(string message, System.Windows.Window? owner = null);

        /// <summary>
        /// 在 <paramref name="owner"/> 上显示一条错误提示
        /// </summary>
        void ShowErrorToast(string message, System.Windows.Window? owner = null);
    }
}
