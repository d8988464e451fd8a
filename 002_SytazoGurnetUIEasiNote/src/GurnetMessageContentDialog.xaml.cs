/*
 * Code-behind for the content-dialog form of the message box, bound to a GurnetMessageViewModel.
 * Each button, or the Enter and Esc keys, records a result and hides the dialog. Each outcome sets
 * both the base dialog result and a GurnetMessageResult, which also records whether the
 * extension-config check box was checked at that moment. The key handler picks the outcome the
 * matching button would give, following the view model's default and cancel flags.
 */
using System.Windows;
using Sytazo.Windows.Notifications;
using Sytazo.GurnetUI.Controls;
using System.Windows.Input;

namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 信息对话框内容
/// </summary>
public partial class GurnetMessageContentDialog
{
    /// <summary>
    /// Kept so the key handler can read the default and cancel flags at each key press.
    /// </summary>
    private readonly GurnetMessageViewModel _viewModel;

    /// <summary>
    /// 获取窗口结果
    /// </summary>
    public new GurnetMessageResult Result { get; private set; } = new(default, false);

    public GurnetMessageContentDialog(GurnetMessageViewModel viewModel)
    {
        InitializeComponent();
        DataContext = viewModel;
        _viewModel = viewModel;
        
        // With no content the title needs no gap below it, so its margin is cleared. This check
        // runs only once, so content set later does not restore the margin.
        if (viewModel.Content == null)
        {
            BoxView.TitleMargin = new Thickness(0);
        }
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
        // Primary maps to true, Secondary to false and Close to null in the returned result, while
        // the base result takes the matching ContentDialogResult.
        base.Result = ContentDialogResult.Primary;
        this.Result = new GurnetMessageResult(true, BoxView.IsExtensionConfigCheckBoxChecked);
        Hide();
    }

    private void OnSecondary()
    {
        base.Result = ContentDialogResult.Secondary;
        this.Result = new GurnetMessageResult(false, BoxView.IsExtensionConfigCheckBoxChecked);
        Hide();
    }

    private void OnClose()
    {
        base.Result = ContentDialogResult.None;
        this.Result = new GurnetMessageResult(null, BoxView.IsExtensionConfigCheckBoxChecked);
        Hide();
    }

    #endregion

    #region 快捷键处理

    protected override void OnKeyDown(KeyEventArgs e)
    {
        base.OnKeyDown(e);
        // Enter tries primary, then secondary, then close, and the first match wins. Secondary
        // counts only when the layout is not Reverse, and close only when its button is visible.
        // Key repeat is not filtered for Enter.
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
            // Esc ignores auto-repeat and tries close first, then secondary outside the Reverse
            // layout, then primary only while the close button is visible.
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
