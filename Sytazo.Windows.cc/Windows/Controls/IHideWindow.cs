namespace Sytazo.Windows.Controls
{
    /// <summary>
    /// 关闭时可改为隐藏的窗口
    /// </summary>
    public interface IHideWindow
    {
        /// <summary>
        /// 获取点击关闭时是否只隐藏窗口
        /// </summary>
        bool IsHideWindowWhenClose { get; }
    }
}
