/*
 * Base window for Gurnet-styled windows, built on SafeWindow. It declares dependency properties
 * for the title area, the close button, content scaling and the shadow container, which a style or
 * template can bind to. It raises CloseButtonClick when the template's close button is clicked.
 * The class only forwards that click and does not close the window or act on the close button
 * flags itself.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sytazo.Windows.Controls;
using Sytazo.GurnetUI.Controls;

namespace Sytazo.GurnetUI.EasiNote;

/// <summary>
/// Gurnet 风格窗口基类。
/// </summary>
[TemplatePart(Name = "PART_CloseButton", Type = typeof(IconButton))]
public class GurnetWindow : SafeWindow
{
    /// <summary>
    /// 获取标题高度属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty TitleHeightProperty = DependencyProperty.Register(
        nameof(TitleHeight), typeof(double), typeof(GurnetWindow), new PropertyMetadata(48.0));

    /// <summary>
    /// 获取或设置窗口标题高度。
    /// </summary>
    public double TitleHeight
    {
        // Defaults to 48 device-independent units until it is set or styled.
        get => (double)GetValue(TitleHeightProperty);
        set => SetValue(TitleHeightProperty, value);
    }

    /// <summary>
    /// 获取标题内容属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty TitleContentProperty = DependencyProperty.Register(
        nameof(TitleContent), typeof(object), typeof(GurnetWindow), new PropertyMetadata(null));

    /// <summary>
    /// 获取或设置窗口标题内容。
    /// </summary>
    public object TitleContent
    {
        // Null by default, and any object can be assigned as the title content.
        get => GetValue(TitleContentProperty);
        set => SetValue(TitleContentProperty, value);
    }

    /// <summary>
    /// 获取标题字体大小属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty TitleFontSizeProperty = DependencyProperty.Register(
        nameof(TitleFontSize), typeof(double), typeof(GurnetWindow), new PropertyMetadata(0.0));

    /// <summary>
    /// 获取或设置窗口标题字体大小。
    /// </summary>
    public double TitleFontSize
    {
        // The registered default is 0, so a usable size comes only from a style or an explicit
        // value.
        get => (double)GetValue(TitleFontSizeProperty);
        set => SetValue(TitleFontSizeProperty, value);
    }

    /// <summary>
    /// 获取标题字体粗细属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty TitleFontWeightProperty = DependencyProperty.Register(
        nameof(TitleFontWeight), typeof(FontWeight), typeof(GurnetWindow), new PropertyMetadata());

    /// <summary>
    /// 获取或设置窗口标题字体粗细。
    /// </summary>
    public FontWeight TitleFontWeight
    {
        // The metadata gives no explicit default, so the value is the default FontWeight struct
        // until it is set.
        get => (FontWeight)GetValue(TitleFontWeightProperty);
        set => SetValue(TitleFontWeightProperty, value);
    }

    /// <summary>
    /// 获取标题文本颜色属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty TitleForegroundProperty = DependencyProperty.Register(
        nameof(TitleForeground), typeof(Brush), typeof(GurnetWindow), new PropertyMetadata(null));

    /// <summary>
    /// 获取或设置窗口标题文本颜色。
    /// </summary>
    public Brush TitleForeground
    {
        // Null by default, so no brush applies until one is set or styled.
        get => (Brush)GetValue(TitleForegroundProperty);
        set => SetValue(TitleForegroundProperty, value);
    }

    /// <summary>
    /// 获取标题内容外边距属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty TitleMarginProperty = DependencyProperty.Register(
        nameof(TitleMargin), typeof(Thickness), typeof(GurnetWindow), new PropertyMetadata());

    /// <summary>
    /// 获取或设置窗口标题内容外边距。
    /// </summary>
    public Thickness TitleMargin
    {
        // Defaults to an all-zero Thickness until it is set.
        get => (Thickness)GetValue(TitleMarginProperty);
        set => SetValue(TitleMarginProperty, value);
    }
    
    /// <summary>
    /// 获取窗口标题分隔条是否可见属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty IsTitleSeparationVisibleProperty = DependencyProperty.Register(
        nameof(IsTitleSeparationVisible), typeof(bool), typeof(GurnetWindow), new PropertyMetadata(true));

    /// <summary>
    /// 获取或设置一个值，该值指示窗口标题分隔条是否可见。
    /// </summary>
    public bool IsTitleSeparationVisible
    {
        // Defaults to true, so this reads as visible unless set to false.
        get => (bool)GetValue(IsTitleSeparationVisibleProperty);
        set => SetValue(IsTitleSeparationVisibleProperty, value);
    }
    
    /// <summary>
    /// 获取标题分隔条颜色属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty TitleSeparationBrushProperty = DependencyProperty.Register(
        nameof(TitleSeparationBrush), typeof(Brush), typeof(GurnetWindow), new PropertyMetadata());

    /// <summary>
    /// 获取或设置窗口标题分隔条颜色。
    /// </summary>
    public Brush TitleSeparationBrush
    {
        // The metadata gives no default, so the value is null until a brush is assigned.
        get => (Brush)GetValue(TitleSeparationBrushProperty);
        set => SetValue(TitleSeparationBrushProperty, value);
    }
    
    /// <summary>
    /// 关闭按钮单击事件
    /// </summary>
    public event RoutedEventHandler? CloseButtonClick;
    
    /// <summary>
    /// 获取关闭按钮样式属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty CloseButtonStyleProperty = DependencyProperty.Register(
        nameof(CloseButtonStyle), typeof(Style), typeof(GurnetWindow), new PropertyMetadata(null));

    /// <summary>
    /// 获取或设置窗口关闭按钮样式。
    /// </summary>
    public Style? CloseButtonStyle
    {
        // The getter's cast passes null through, which matches the nullable property type.
        get => (Style)GetValue(CloseButtonStyleProperty);
        set => SetValue(CloseButtonStyleProperty, value);
    }
    
    /// <summary>
    /// 获取窗口关闭按钮外边距属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty CloseButtonMarginProperty = DependencyProperty.Register(
        nameof(CloseButtonMargin), typeof(Thickness), typeof(GurnetWindow), new PropertyMetadata());

    /// <summary>
    /// 获取或设置窗口关闭按钮外边距。
    /// </summary>
    public Thickness CloseButtonMargin
    {
        // Defaults to an all-zero Thickness.
        get => (Thickness)GetValue(CloseButtonMarginProperty);
        set => SetValue(CloseButtonMarginProperty, value);
    }
    
    /// <summary>
    /// 获取是否显示关闭按钮属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty IsCloseButtonVisibleProperty = DependencyProperty.Register(
        nameof(IsCloseButtonVisible), typeof(bool), typeof(GurnetWindow), new PropertyMetadata(true));

    /// <summary>
    /// 获取或设置一个值，该值指示是否显示关闭按钮。
    /// </summary>
    [System.ComponentModel.DefaultValue(false)]
    public bool IsCloseButtonVisible
    {
        // The registered default is true, so this reads true unless set to false.
        get => (bool)GetValue(IsCloseButtonVisibleProperty);
        set => SetValue(IsCloseButtonVisibleProperty, value);
    }
    
    /// <summary>
    /// 获取提示框中关闭按钮是否为响应回车键的默认按钮属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty IsCloseButtonDefaultProperty = DependencyProperty.Register(
        nameof(IsCloseButtonDefault), typeof(bool), typeof(GurnetWindow), new PropertyMetadata(false));

    /// <summary>
    /// 获取或设置提示框中关闭按钮是否为响应回车键的默认按钮。
    /// </summary>
    public bool IsCloseButtonDefault
    {
        // This value is only stored, and this class does not handle the Enter key itself.
        get => (bool)GetValue(IsCloseButtonDefaultProperty);
        set => SetValue(IsCloseButtonDefaultProperty, value);
    }

    /// <summary>
    /// 获取提示框中关闭按钮是否为响应 <see kbd="Esc" /> 键的取消按钮属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty IsCloseButtonCancelProperty = DependencyProperty.Register(
        nameof(IsCloseButtonCancel), typeof(bool), typeof(GurnetWindow), new PropertyMetadata(false));

    /// <summary>
    /// 获取或设置提示框中关闭按钮是否为响应 <see kbd="Esc" /> 键的取消按钮。
    /// </summary>
    public bool IsCloseButtonCancel
    {
        // This value is only stored, and this class does not handle the Esc key itself.
        get => (bool)GetValue(IsCloseButtonCancelProperty);
        set => SetValue(IsCloseButtonCancelProperty, value);
    }
    
    /// <summary>
    /// 获取内容缩放X属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty ContentScaleXProperty = DependencyProperty.Register(
        nameof(ContentScaleX), typeof(double), typeof(GurnetWindow), new PropertyMetadata(1.0));

    /// <summary>
    /// 获取或设置内容缩放X。
    /// </summary>
    public double ContentScaleX
    {
        // The default of 1.0 means no horizontal scaling. The value is only stored and exposed for
        // binding.
        get => (double)GetValue(ContentScaleXProperty);
        set => SetValue(ContentScaleXProperty, value);
    }
    
    /// <summary>
    /// 获取内容缩放Y属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty ContentScaleYProperty = DependencyProperty.Register(
        nameof(ContentScaleY), typeof(double), typeof(GurnetWindow), new PropertyMetadata(1.0));

    /// <summary>
    /// 获取或设置内容缩放Y。
    /// </summary>
    public double ContentScaleY
    {
        // The default of 1.0 means no vertical scaling. The value is only stored and exposed for
        // binding.
        get => (double)GetValue(ContentScaleYProperty);
        set => SetValue(ContentScaleYProperty, value);
    }

    /// <inheritdoc />
    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        // If the template has no PART_CloseButton, or it is not an IconButton, no click is
        // forwarded and CloseButtonClick never fires.
        if (GetTemplateChild("PART_CloseButton") is IconButton closeButton)
        {
            // Removing before adding keeps a single subscription when the template is applied
            // again to the same button. Delegates built from the same method and target compare
            // equal, so the removal matches the earlier one.
            closeButton.Click -= Click;
            closeButton.Click += Click;
        }
        
        return;
        void Click(object sender, RoutedEventArgs e)
        {
            // The button is passed as the sender, not the window, so handlers that need the window
            // must capture it themselves.
            CloseButtonClick?.Invoke(sender, e);
        }
    }
    
    
    /// <summary>
    /// 获取阴影容器样式属性的依赖属性元数据。
    /// </summary>
    public static readonly DependencyProperty ShadowContainerStyleProperty = DependencyProperty.Register(
        nameof(ShadowContainerStyle), typeof(Style), typeof(GurnetWindow), new PropertyMetadata(null));

    /// <summary>
    /// 获取或设置阴影容器样式。
    /// </summary>
    public Style? ShadowContainerStyle
    {
        // Null by default, so no style applies to the shadow container until one is set.
        get => (Style)GetValue(ShadowContainerStyleProperty);
        set => SetValue(ShadowContainerStyleProperty, value);
    }
}
