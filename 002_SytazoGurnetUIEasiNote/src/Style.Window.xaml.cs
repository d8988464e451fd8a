/*
 * Close-button logic for the shared window style, also public and static for use from code. A
 * window flagged to hide on close is collapsed instead. An ICloseEventRouterWindow closes through
 * its own async path, and any other window, including a SafeWindow, is closed directly.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;
using Sytazo.Windows.Controls;

namespace Sytazo.GurnetUI.EasiNote
{
    public partial class WindowStyle : ResourceDictionary
    {
        private async void CloseButton_Click(object sender, System.EventArgs e)
        {
            await OnCloseButtonClick(Window.GetWindow(sender as DependencyObject));
        }

        public static async Task OnCloseButtonClick(Window window)
        {
            // Window.GetWindow returns null for an element with no window ancestor, and that case
            // is ignored.
            if (window is null)
                return;

            if (window is IHideWindow { IsHideWindowWhenClose: true })
            {
                // Collapsed rather than closed, so the window object remains alive and can be
                // shown again.
                window.Visibility = Visibility.Collapsed;
                return;
            }

            if (window is ICloseEventRouterWindow eventRouterWindow)
            {
                // Yields to the dispatcher at Normal priority so queued work runs before
                // ClickCloseAsync starts.
                await Dispatcher.Yield(DispatcherPriority.Normal);
                await eventRouterWindow.ClickCloseAsync();
            }
            else if (window is SafeWindow safeWindow)
            {
                safeWindow.Close();
            }
            else
            {
                window?.Close();
            }
        }
    }
}
