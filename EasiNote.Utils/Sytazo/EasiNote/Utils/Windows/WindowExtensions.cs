using System.Windows;

namespace Sytazo.EasiNote.Utils.Windows
{
    /// <summary>
    /// ShowDialog blocks until the window closes, and throws if the window is already visible.
    /// </summary>
    public static class WindowExtensions
    {
        /// <summary>
        /// 以模态对话框显示窗口，关闭后返回其结果
        /// </summary>
        public static bool? EnsureShowModalDialog(this Window window) => window.ShowDialog();
    }
}
