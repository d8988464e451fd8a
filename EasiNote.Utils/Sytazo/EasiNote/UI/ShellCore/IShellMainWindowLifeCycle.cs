using System.ComponentModel;
using System.Windows;

namespace Sytazo.EasiNote.UI.ShellCore
{
    /// <summary>
    /// Shell 的主窗口（编辑窗口、授课窗口）在各阶段调用的生命周期
    /// </summary>
    public interface IShellMainWindowLifeCycle
    {
        void OnLoaded(Window window);

        void OnContentRendered(Window window);

        /// <summary>
        /// Setting Cancel on eventArgs keeps the window open. OnClosed then does not follow.
        /// </summary>
        void OnClosing(Window window, CancelEventArgs eventArgs);

        void OnClosed(Window window);
    }
}
