using System.Windows;

namespace Sytazo.EasiNote.UI
{
    /// <summary>
    /// 显示一个消息框
    /// </summary>
    public interface IMessageBoxShow
    {
        void Show(string message, MessageBoxImage image, Window? owner);
    }

    /// <summary>
    /// Shell 的消息框：标题为程序名
    /// </summary>
    public class DefaultMessageBoxShow : IMessageBoxShow
    {
        public void Show(string message, MessageBoxImage image, Window? owner)
        {
            // With an owner the box is modal to that window. Without one it has no owner window.
            if (owner is null)
            {
                MessageBox.Show(message, EN.Info.ProductName, MessageBoxButton.OK, image);
            }
            else
            {
                MessageBox.Show(owner, message, EN.Info.ProductName, MessageBoxButton.OK, image);
            }
        }
    }

    /// <summary>
    /// Cloud 的消息框：在最前，标题为本版本的产品名
    /// </summary>
    public class EasiNoteMessageBoxShow : IMessageBoxShow
    {
        /// <summary>
        /// owner is not passed on. DefaultDesktopOnly shows the box on the active desktop, not tied
        /// to any window.
        /// </summary>
        public void Show(string message, MessageBoxImage image, Window? owner) =>
            MessageBox.Show(message, Customs.CustomEdition.Current.Info.DisplayProductName, MessageBoxButton.OK, image,
                MessageBoxResult.OK, MessageBoxOptions.DefaultDesktopOnly);
    }
}
