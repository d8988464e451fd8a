namespace Sytazo.Windows.Notifications
{
    /// <summary>
    /// 程序显示提示与对话框的服务，启动时设置
    /// </summary>
    public static class DialogService
    {
        public static IDialogService? Current { get; set; }
    }

    /// <summary>
    /// 显示提示与对话框
    /// </summary>
    public interface IDialogService
    {
        /// <summary>
        /// 显示一条提示
        /// </summary>
        void ShowToast(string message);
    }
}
