/*
 * Implements both notification interfaces on top of one IMessageBoxShow. Each kind of toast maps
 * to a MessageBoxImage, and the box is queued on the application dispatcher, so callers return
 * without waiting for it.
 */
using System.Windows;
using Sytazo.EasiNote;
using Sytazo.EasiNote.UI;
using Sytazo.Windows.Notifications;

namespace Sytazo.EasiUI.Controls
{
    /// <summary>
    /// 程序的提示：以 <see cref="IMessageBoxShow"/> 显示，不等待用户关闭
    /// </summary>
    public class EasiDialogProvider : IEasiNotification, IDialogService
    {
        private readonly IMessageBoxShow _messageBoxShow;

        public EasiDialogProvider(IMessageBoxShow messageBoxShow)
        {
            _messageBoxShow = messageBoxShow;
        }

        /// <summary>
        /// A plain toast never has an owner window.
        /// </summary>
        public void ShowToast(string message) => Show(message, MessageBoxImage.Information, null);

        public void ShowWarningToast(string message, Window? owner = null) => Show(message, MessageBoxImage.Warning, owner);

        /// <summary>
        /// Uses the same Information image as a plain toast, but passes the given owner.
        /// </summary>
        public void ShowSuccessfulToast(string message, Window? owner = null) => Show(message, MessageBoxImage.Information, owner);

        public void ShowErrorToast(string message, Window? owner = null) => Show(message, MessageBoxImage.Error, owner);

        /// <summary>
        /// InvokeAsync queues the call and returns at once. When Application.Current is null,
        /// nothing is shown.
        /// </summary>
        private void Show(string message, MessageBoxImage image, Window? owner) =>
            Application.Current?.Dispatcher.InvokeAsync(() => _messageBoxShow.Show(message, image, owner));
    }
}
