using System.ComponentModel;
using System.Windows;

namespace Sytazo.Windows.Controls
{
    /// <summary>
    /// 可安全关闭的窗口：正在关闭或已关闭时再次 <see cref="Close"/> 不做任何事
    /// （<see cref="Window.Close"/> 在 Closing 中调用会抛出异常）
    /// </summary>
    public class SafeWindow : Window
    {
        private bool _isClosing;

        /// <summary>
        /// 关闭窗口；窗口正在关闭或已关闭时忽略
        /// </summary>
        public new void Close()
        {
            if (_isClosing) return;
            base.Close();
        }

        protected override void OnClosing(CancelEventArgs e)
        {
            _isClosing = true;
            base.OnClosing(e);
            _isClosing = !e.Cancel;
        }
    }
}
