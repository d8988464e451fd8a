/*
 * Code-behind for the window form of the message box, bound to a GurnetMessageViewModel. Buttons
 * and the Enter and Esc keys store a pending true, false or null and then close the window. The
 * public Result is built only while the window is closing. It combines that pending value with the
 * check box state at that moment.
 */
using System;
using System.ComponentModel;
using System.Windows;
using Sytazo.Windows.Controls;
using Sytazo.GurnetUI.Controls;
using System.Windows.Input;

namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// <inheritdoc cref="SafeWindow" /> 信息窗口实现。
/// </summary>
public partial class GurnetMessageWindow
{
    /// <summary>
    /// The pending outcome is null until a button or key sets it, so closing the window any other
    /// way yields a null result.
    /// </summary>
    private bool? _result;
    private readonly GurnetMessageViewModel _viewModel;

    /// <summary>
    /// 获取窗口结果
    /// </summary>
    public GurnetMessageResult Result { get; private set; } = new(default, false);

    public GurnetMessageWindow(GurnetMessageViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
        _viewModel = viewModel;
        
        if (viewModel.Content == null)
        {
            BoxView.TitleMargin = new Thickness(0);
        }
    }

    protected override void OnClosing(CancelEventArgs e)
    {
        base.OnClosing(e);
        // Rebuilt on every closing attempt after base handling, even when a handler cancels the
        // close.
        Result = new GurnetMessageResult(_result, BoxView.IsExtensionConfigCheckBoxChecked);
    }

    #region 窗口结果

    private void OnPrimaryButtonClick(object sender, RoutedEventArgs e)
    {
        OnPrimary();
    }

    private void OnSecondaryButtonClick(object sender, RoutedEventArgs e)
    {
        OnSecondary();
    }

    private void OnCloseButtonClick(object sender, RoutedEventArgs e)
    {
        OnClose();
    }

    private void OnPrimary()
    {
        // Stored before Close so that OnClosing, which Close triggers, sees it.
        _result = true;
        Close();
    }

    private void OnSecondary()
    {
        _result = false;
        Close();
    }

    private void OnClose()
    {
        _result = null;
        Close();
    }

    #endregion

    #region 快捷键处理

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        // Same order as the dialog. Enter tries primary, then secondary unless the layout is
        // Reverse, then close only when it is visible. Esc below tries close, then secondary, then
        // primary.
        if (e.Key == Key.Return)
        {
            if (_viewModel.IsPrimaryButtonDefault)
            {
                OnPrimary();
                return;
            }
            if (_viewModel.IsSecondaryButtonDefault && _viewModel.Layout != PromptBoxLayout.Reverse)
            {
                OnSecondary();
                return;
            }
            if (_viewModel is { IsCloseButtonDefault: true, IsCloseButtonVisible: true })
            {
                OnClose();
            }
        }
        else if (e is { Key: Key.Escape, IsRepeat: false })
        {
            if (_viewModel.IsCloseButtonCancel)
            {
                OnClose();
                return;
            }
            if (_viewModel.IsSecondaryButtonCancel && _viewModel.Layout != PromptBoxLayout.Reverse)
            {
                OnSecondary();
                return;
            }
            if (_viewModel is { IsPrimaryButtonCancel: true, IsCloseButtonVisible: true })
            {
                OnPrimary();
            }
        }
    }

    #endregion
}
