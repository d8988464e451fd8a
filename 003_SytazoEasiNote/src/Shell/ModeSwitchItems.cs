/*
 * Defines two toolbar entries that switch between the editing and display windows by calling the
 * AppLifeCycle held in EN.App.
 */
using Sytazo.Windows.Input;
using Sytazo.Windows.Localization;

namespace Sytazo.EasiNote.Shell
{
    /// <summary>
    /// 编辑窗口的授课入口：进入上课
    /// </summary>
    [UIItem("EduBoard.V5.HeadToolBarItem")]
    public sealed class GotoDisplayItem : HeadToolBarItem
    {
        public GotoDisplayItem()
        {
            Key = "Lang.App.DisplayWindowTitle";
            Text = Lang.Get(Key);
            // The cast throws if EN.App holds another type. The discard drops the returned value,
            // so the command does not wait for the switch to finish.
            Command = new DelegateCommand(() => _ = ((AppLifeCycle)EN.App!).GotoDisplay());
        }
    }

    /// <summary>
    /// 授课窗口的备课入口：切回编辑
    /// </summary>
    [UIItem("EduBoard.V5.ToolBarItem")]
    public sealed class ReturnToEditItem : DisplayToolBarItem
    {
        public ReturnToEditItem()
        {
            Key = "Lang.App.EditWindowTitle";
            Text = Lang.Get(Key);
            Command = new DelegateCommand(() => _ = ((AppLifeCycle)EN.App!).ReturnToEdit());
        }
    }
}
