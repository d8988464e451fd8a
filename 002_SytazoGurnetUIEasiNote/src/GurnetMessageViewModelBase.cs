/*
 * Shared state for message windows: texts, content, button styles, Enter and Esc roles, window
 * mode and content width. Each property raises PropertyChanged through SetField so bindings
 * refresh. Derived types supply the normal and large widths. The content width stays unset until
 * it is assigned and reads as the normal width meanwhile. Switching to large mode fills it in with
 * the large width.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Sytazo.Windows.Localization;

namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 信息窗口视图模型
/// </summary>
public abstract class GurnetMessageViewModelBase : INotifyPropertyChanged
{
    /// <summary>
    /// Null means no width has been chosen yet, and the getter then falls back to the normal width.
    /// </summary>
    private double? _contentWidth;
    private string? _title;
    /// <summary>
    /// The button texts start as localized OK and Cancel strings, looked up when each instance is
    /// created.
    /// </summary>
    private string? _primaryButtonText = Lang.Get("Lang.Windows.OK");
    private string? _secondaryButtonText = Lang.Get("Lang.Windows.Cancel");
    private object? _content;
    private bool _isCloseButtonVisible;
    private GurnetMessageButtonStyle _primaryButtonStyle;
    /// <summary>
    /// The secondary style starts as Secondary here. The primary style keeps the enum's default
    /// value unless a derived class sets it.
    /// </summary>
    private GurnetMessageButtonStyle _secondaryButtonStyle = GurnetMessageButtonStyle.Secondary;
    private bool _isPrimaryButtonDefault;
    private bool _isPrimaryButtonCancel;
    private bool _isSecondaryButtonDefault;
    private bool _isSecondaryButtonCancel;
    private bool _isCloseButtonDefault;
    private bool _isCloseButtonCancel;
    private GurnetMessageWindowMode _windowMode;

    /// <summary>
    /// 获取或设置标题文本。
    /// </summary>
    public string? Title
    {
        get => _title;
        set => SetField(ref _title, value);
    }

    /// <summary>
    /// 获取或设置内容。
    /// </summary>
    public object? Content
    {
        get => _content;
        set => SetField(ref _content, value);
    }
    
    /// <summary>
    /// 内容的固定宽度。
    /// </summary>
    protected abstract double NormalContentWidth { get; }
    
    /// <summary>
    /// 大窗口下内容的固定宽度。
    /// </summary>
    protected abstract double LargeContentWidth { get; }

    /// <summary>
    /// 内容的实际宽度。
    /// </summary>
    public double ContentWidth
    {
        // While the width is unset, this reads the derived class's normal width each time, for
        // example 320 for GurnetMessageViewModel.
        get => _contentWidth ?? NormalContentWidth; 
        set => SetField(ref _contentWidth, value);
    }

    /// <summary>
    /// 获取或设置窗口模式。
    /// </summary>
    public GurnetMessageWindowMode WindowMode
    {
        get => _windowMode;
        set
        {
            SetField(ref _windowMode, value);
            // Runs after every assignment, even an unchanged one. Once filled in, the width counts
            // as set. With GurnetMessageViewModel, going to Large makes the width 360, and going
            // back to Normal keeps 360 because the null check no longer passes. A width set before
            // switching to Large is kept.
            if (_contentWidth == null && value == GurnetMessageWindowMode.Large)
            {
                // Goes through the property setter, so PropertyChanged is raised for ContentWidth
                // as well as for WindowMode.
                ContentWidth = LargeContentWidth;
            }
        }
    }

    /// <summary>
    /// 获取或设置是否显示关闭按钮。
    /// </summary>
    public bool IsCloseButtonVisible
    {
        get => _isCloseButtonVisible;
        set => SetField(ref _isCloseButtonVisible, value);
    }

    /// <summary>
    /// 获取或设置主按钮文字。
    /// </summary>
    public string? PrimaryButtonText
    {
        get => _primaryButtonText;
        set => SetField(ref _primaryButtonText, value);
    }

    /// <summary>
    /// 获取或设置次按钮文字。
    /// </summary>
    public string? SecondaryButtonText
    {
        get => _secondaryButtonText;
        set => SetField(ref _secondaryButtonText, value);
    }

    /// <summary>
    /// 获取或设置主按钮样式。
    /// </summary>
    public GurnetMessageButtonStyle PrimaryButtonStyle
    {
        get => _primaryButtonStyle;
        set => SetField(ref _primaryButtonStyle, value);
    }

    /// <summary>
    /// 获取或设置次按钮样式。
    /// </summary>
    public GurnetMessageButtonStyle SecondaryButtonStyle
    {
        get => _secondaryButtonStyle;
        set => SetField(ref _secondaryButtonStyle, value);
    }

    /// <summary>
    /// 获取或设置主按钮是否为响应回车键的默认按钮。
    /// </summary>
    public bool IsPrimaryButtonDefault
    {
        get => _isPrimaryButtonDefault;
        set => SetField(ref _isPrimaryButtonDefault, value);
    }

    /// <summary>
    /// 获取或设置主按钮是否为响应 <see kbd="Esc" /> 键的取消按钮。
    /// </summary>
    public bool IsPrimaryButtonCancel
    {
        get => _isPrimaryButtonCancel;
        set => SetField(ref _isPrimaryButtonCancel, value);
    }

    /// <summary>
    /// 获取或设置次按钮是否为响应回车键的默认按钮。
    /// </summary>
    public bool IsSecondaryButtonDefault
    {
        get => _isSecondaryButtonDefault;
        set => SetField(ref _isSecondaryButtonDefault, value);
    }

    /// <summary>
    /// 获取或设置次按钮是否为响应 <see kbd="Esc" /> 键的取消按钮。
    /// </summary>
    public bool IsSecondaryButtonCancel
    {
        get => _isSecondaryButtonCancel;
        set => SetField(ref _isSecondaryButtonCancel, value);
    }

    /// <summary>
    /// 获取或设置关闭按钮是否为响应回车键的默认按钮。
    /// </summary>
    public bool IsCloseButtonDefault
    {
        get => _isCloseButtonDefault;
        set => SetField(ref _isCloseButtonDefault, value);
    }

    /// <summary>
    /// 获取或设置关闭按钮是否为响应 <see kbd="Esc" /> 键的取消按钮。
    /// </summary>
    public bool IsCloseButtonCancel
    {
        get => _isCloseButtonCancel;
        set => SetField(ref _isCloseButtonCancel, value);
    }

    /// <inheritdoc />
    public event PropertyChangedEventHandler? PropertyChanged;
    
    protected virtual void OnPropertyChanged([CallerMemberName] string? propertyName = null)
    {
        // Runs on the caller's thread, and does nothing when there are no subscribers.
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
    }

    protected bool SetField<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        // Uses the type's default equality. An equal value, such as the same string text or the
        // same enum member, changes nothing, raises no notification and returns false.
        if (EqualityComparer<T>.Default.Equals(field, value)) return false;
        field = value;
        // The field is stored before the event fires, so handlers read the new value.
        OnPropertyChanged(propertyName);
        return true;
    }
}
