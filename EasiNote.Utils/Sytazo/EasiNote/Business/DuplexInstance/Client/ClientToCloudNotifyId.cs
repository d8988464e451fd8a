namespace Sytazo.EasiNote.Business.DuplexInstance.Client
{
    /// <summary>
    /// Shell 通知 Cloud 的消息 Id
    /// </summary>
    public static class ClientToCloudNotifyId
    {
        /// <summary>
        /// Shell 的主窗口已显示，程序就绪
        /// </summary>
        public const string SetAppReady = "SetAppReady";
    }
}
