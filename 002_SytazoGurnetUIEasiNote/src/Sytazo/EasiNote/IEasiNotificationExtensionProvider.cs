using System.Threading.Tasks;
using System.Windows;
using Sytazo.GurnetUI.EasiNote;

namespace Sytazo.EasiNote;

/// <summary>
/// 显示 Gurnet 信息窗口与信息对话框的提供者，由启动任务通过
/// <see cref="EasiNotificationExtensions.SetEasiNotificationExtensionProvider"/> 设置。
/// </summary>
public interface IEasiNotificationExtensionProvider
{
    /// <summary>
    /// 显示模态信息窗口，窗口关闭后返回结果。
    /// </summary>
    Task<GurnetMessageResult> ShowMessageModalWindowAsync(GurnetMessageViewModel viewModel);

    /// <summary>
    /// 在指定窗口内显示信息对话框，对话框隐藏后返回结果。
    /// </summary>
    Task<GurnetMessageResult> ShowMessageContentDialogAsync(GurnetMessageViewModel viewModel, Window owner);
}
