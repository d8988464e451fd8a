/*
 * Concrete view model for both the message window and the message dialog. It adds the extension
 * check box, the icon and the button layout, and fixes the content width at 320 in normal mode and
 * 360 in large mode.
 */
using Sytazo.GurnetUI.Controls;

namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 信息窗口视图模型
/// </summary>
public class GurnetMessageViewModel : GurnetMessageViewModelBase
{
    private bool _isExtensionConfigCheckBoxVisible;
    private string? _extensionConfigText;
    private GurnetMessageIcon _icon;
    /// <summary>
    /// In the Reverse layout the key handlers ignore the secondary button's default and cancel
    /// flags.
    /// </summary>
    private PromptBoxLayout _layout;

    /// <summary>
    /// By default Enter triggers primary, and Esc is mapped to both close and secondary. The key
    /// handlers check close before secondary, so Esc picks close while that flag stays set.
    /// </summary>
    public GurnetMessageViewModel()
    {
        IsPrimaryButtonDefault = true;
        IsSecondaryButtonCancel = true;
        IsCloseButtonCancel = true;
        PrimaryButtonStyle = GurnetMessageButtonStyle.Primary;
        SecondaryButtonStyle = GurnetMessageButtonStyle.Secondary;
    }
    
    /// <summary>
    /// 获取或设置拓展配置复选框是否可见
    /// </summary>
    public bool IsExtensionConfigCheckBoxVisible
    {
        get => _isExtensionConfigCheckBoxVisible;
        set => SetField(ref _isExtensionConfigCheckBoxVisible, value);
    }
    
    /// <summary>
    /// 获取或设置拓展配置复选框文本
    /// </summary>
    public string? ExtensionConfigText
    {
        get => _extensionConfigText;
        set => SetField(ref _extensionConfigText, value);
    }
    
    public PromptBoxLayout Layout
    {
        get => _layout;
        set => SetField(ref _layout, value);
    }
    
    public GurnetMessageIcon Icon
    {
        get => _icon;
        set => SetField(ref _icon, value);
    }

    protected override double NormalContentWidth => 320;

    protected override double LargeContentWidth => 360;
}
