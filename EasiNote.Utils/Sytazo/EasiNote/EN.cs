namespace Sytazo.EasiNote
{
    /// <summary>
    /// EasiNote 的静态入口，各成员在启动时设置
    /// </summary>
    public static partial class EN
    {
        /// <summary>
        /// 获取通知入口（提示、消息窗口与对话框）
        /// </summary>
        public static IEasiNotification Notification { get; internal set; } = null!;
    }
}
