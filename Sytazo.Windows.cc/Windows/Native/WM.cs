namespace Sytazo.Windows.Native
{
    /// <summary>
    /// 窗口消息
    /// </summary>
    public enum WM
    {
        /// <summary>
        /// 正在调整窗口大小，lParam 指向拟定的屏幕矩形
        /// </summary>
        SIZING = 0x0214,

        /// <summary>
        /// 进入移动或调整大小的模态循环
        /// </summary>
        ENTERSIZEMOVE = 0x0231,

        /// <summary>
        /// 退出移动或调整大小的模态循环
        /// </summary>
        EXITSIZEMOVE = 0x0232,
    }
}
