/*
 * Creates the shell's edit and display windows on first access and caches them. Each is a
 * ShellWindow with its own board and the items for its purposes, and item refreshes are queued on
 * the UI dispatcher.
 */
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Sytazo.EasiNote.UI.ShellCore;

namespace Sytazo.EasiNote.Shell
{
    /// <summary>
    /// Shell 的两个窗口：编辑窗口有编辑白板和备课的入口，授课窗口有授课白板和授课的入口
    /// </summary>
    internal sealed class ShellUIProvider : IShellUIProvider, IUIItemSettingProvider
    {
        /// <summary>
        /// 编辑窗口显示的入口位置
        /// </summary>
        internal static readonly string[] EditPurposes = { "EduBoard.V5.HeadToolBarItem" };

        /// <summary>
        /// 授课窗口显示的入口位置
        /// </summary>
        internal static readonly string[] DisplayPurposes = { "EduBoard.V5.ToolBarItem", "EduBoard.V5.ExtendToolBar" };

        private ShellWindow? _editWindow;
        private ShellWindow? _displayWindow;

        /// <summary>
        /// Docked on the right, so ShellWindow stacks these items vertically.
        /// </summary>
        public Window DisplayWindow => _displayWindow ??=
            new ShellWindow("Lang.App.DisplayWindowTitle", EN.DisplayingBoardApi.Board, DisplayPurposes, Dock.Right);

        /// <summary>
        /// True once DisplayWindow has been read, even if the window was never shown.
        /// </summary>
        public bool IsDisplayWindowInitialized => _displayWindow != null;

        public Window EditWindow => _editWindow ??=
            new ShellWindow("Lang.App.EditWindowTitle", EN.EditingBoardApi.Board, EditPurposes, Dock.Top);

        /// <summary>
        /// False before first access, and also until WPF raises Loaded.
        /// </summary>
        public bool IsEditWindowLoaded => _editWindow?.IsLoaded == true;

        /// <summary>
        /// 不等待就返回窗口，所以调用者紧接着就能设 MainWindow
        /// </summary>
        public Task<Window> BuildEditWindow() => Task.FromResult(EditWindow);

        /// <summary>
        /// InvokeAsync queues the refresh and returns at once, so this may be called from any
        /// thread. Nothing happens if the window was never created.
        /// </summary>
        public void SyncEditSetting() => Application.Current.Dispatcher.InvokeAsync(() => _editWindow?.RefreshItems());

        public void SyncDisplaySetting() => Application.Current.Dispatcher.InvokeAsync(() => _displayWindow?.RefreshItems());
    }
}
