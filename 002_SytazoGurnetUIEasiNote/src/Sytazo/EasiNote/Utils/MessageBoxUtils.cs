/*
 * Implements the provider with WPF windows. The modal path blocks in ShowDialog and returns an
 * already-completed task, while the dialog path awaits the dialog's ShowAsync and then reads its
 * Result.
 */
using System.Threading.Tasks;
using System.Windows;
using Sytazo.GurnetUI.EasiNote;

namespace Sytazo.EasiNote.Utils;

/// <summary>
/// 用 <see cref="GurnetMessageWindow"/> 与 <see cref="GurnetMessageContentDialog"/> 显示信息。
/// 在界面线程调用。
/// </summary>
public class MessageBoxUtils : IEasiNotificationExtensionProvider
{
    /// <summary>
    /// 显示模态信息窗口；主窗口可见时居中于主窗口，否则居中于屏幕。
    /// </summary>
    public Task<GurnetMessageResult> ShowMessageModalWindowAsync(GurnetMessageViewModel viewModel)
    {
        var window = new GurnetMessageWindow(viewModel) { WindowStartupLocation = WindowStartupLocation.CenterScreen };
        // A missing Application or a hidden main window leaves the window unowned and centred on
        // screen.
        if (Application.Current?.MainWindow is { IsVisible: true } owner)
        {
            window.Owner = owner;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
        }

        // Blocks until the window closes, so Result is final when it is read below.
        window.ShowDialog();
        return Task.FromResult(window.Result);
    }

    /// <summary>
    /// 在指定窗口内显示信息对话框。
    /// </summary>
    public async Task<GurnetMessageResult> ShowMessageContentDialogAsync(GurnetMessageViewModel viewModel, Window owner)
    {
        var dialog = new GurnetMessageContentDialog(viewModel);
        await dialog.ShowAsync(owner);
        return dialog.Result;
    }
}
