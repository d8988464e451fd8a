/*
 * Forwards message-window and in-window dialog requests to one process-wide provider.
 * SetEasiNotificationExtensionProvider must run before either show method; until then both throw
 * InvalidOperationException.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.GurnetUI.EasiNote;

namespace Sytazo.EasiNote;

/// <summary>
/// <see cref="IEasiNotification"/> 的信息窗口与信息对话框扩展，交给设置的提供者显示。
/// </summary>
public static class EasiNotificationExtensions
{
    /// <summary>
    /// Static, so one provider serves every caller, and a later set replaces it for all subsequent
    /// requests.
    /// </summary>
    private static IEasiNotificationExtensionProvider? _provider;

    /// <summary>
    /// 设置显示信息窗口与对话框的提供者。
    /// </summary>
    public static void SetEasiNotificationExtensionProvider(IEasiNotificationExtensionProvider provider)
    {
        // There is no null check: setting null makes later show calls throw as though nothing had
        // been set.
        _provider = provider;
    }

    /// <summary>
    /// 显示模态信息窗口，窗口关闭后返回选择的按钮与复选框状态。
    /// </summary>
    public static Task<GurnetMessageResult> ShowMessageModalWindowAsync(this IEasiNotification notification,
        GurnetMessageViewModel viewModel)
    {
        return Provider.ShowMessageModalWindowAsync(viewModel);
    }

    /// <summary>
    /// 在指定窗口内显示信息对话框，对话框隐藏后返回选择的按钮与复选框状态。
    /// </summary>
    public static Task<GurnetMessageResult> ShowMessageContentDialogAsync(this IEasiNotification notification,
        GurnetMessageViewModel viewModel, Window owner)
    {
        return Provider.ShowMessageContentDialogAsync(viewModel, owner);
    }

    private static IEasiNotificationExtensionProvider Provider =>
        _provider ?? throw new InvalidOperationException("尚未设置信息窗口提供者。");
}
