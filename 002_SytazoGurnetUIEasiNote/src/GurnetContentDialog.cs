/*
 * WPF dialog control built on ContentDialog that adds dependency properties for a control template
 * to use. They cover the title area, the close button, the shadow container and content scaling.
 * OnApplyTemplate looks up the template part PART_CloseButton and forwards its clicks through the
 * CloseButtonClick event, so listeners never touch the template element. The close-button default,
 * cancel and visibility flags are only stored here, and nothing in this class reads them.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;
using Sytazo.GurnetUI.Controls;

namespace Sytazo.GurnetUI.EasiNote
{
    /// <summary>
    /// Declares the part OnApplyTemplate searches for. A template lacking it, or using a different
    /// element type there, simply produces no forwarded clicks.
    /// </summary>
    [TemplatePart(Name = "PART_CloseButton", Type = typeof(Sytazo.GurnetUI.Controls.IconButton))]
    public class GurnetContentDialog : Sytazo.Windows.Notifications.ContentDialog
    {
        /// <summary>
        /// Height of the title row, 48 by default.
        /// </summary>
        public static readonly DependencyProperty TitleHeightProperty = DependencyProperty.Register(
            nameof(TitleHeight), typeof(double), typeof(GurnetContentDialog), new PropertyMetadata(48.0));

        public double TitleHeight
        {
            get => (double) GetValue(TitleHeightProperty);
            set => SetValue(TitleHeightProperty, value);
        }

        /// <summary>
        /// Title object for the template to present; null by default.
        /// </summary>
        public static readonly DependencyProperty TitleContentProperty = DependencyProperty.Register(
            nameof(TitleContent), typeof(object), typeof(GurnetContentDialog), new PropertyMetadata(default(object)));

        public object TitleContent
        {
            get => GetValue(TitleContentProperty);
            set => SetValue(TitleContentProperty, value);
        }
        
        /// <summary>
        /// Defaults to 0 and is not derived from the control's own FontSize.
        /// </summary>
        public static readonly DependencyProperty TitleFontSizeProperty = DependencyProperty.Register(
            nameof(TitleFontSize), typeof(double), typeof(GurnetContentDialog), new PropertyMetadata(0D));

        public double TitleFontSize
        {
            get => (double) GetValue(TitleFontSizeProperty);
            set => SetValue(TitleFontSizeProperty, value);
        }
        
        public static readonly DependencyProperty TitleFontWeightProperty = DependencyProperty.Register(
            nameof(TitleFontWeight), typeof(FontWeight), typeof(GurnetContentDialog), new PropertyMetadata(default(FontWeight)));

        public FontWeight TitleFontWeight
        {
            get => (FontWeight) GetValue(TitleFontWeightProperty);
            set => SetValue(TitleFontWeightProperty, value);
        }
                
        public static readonly DependencyProperty TitleForegroundProperty = DependencyProperty.Register(
            nameof(TitleForeground), typeof(Brush), typeof(GurnetContentDialog), new PropertyMetadata(default(Brush)));

        public Brush TitleForeground
        {
            get => (Brush) GetValue(TitleForegroundProperty);
            set => SetValue(TitleForegroundProperty, value);
        }
        
        public static readonly DependencyProperty TitleMarginProperty = DependencyProperty.Register(
            nameof(TitleMargin), typeof(Thickness), typeof(GurnetContentDialog), new PropertyMetadata(default(Thickness)));

        public Thickness TitleMargin
        {
            get => (Thickness) GetValue(TitleMarginProperty);
            set => SetValue(TitleMarginProperty, value);
        }
        
        /// <summary>
        /// Defaults to true, the same starting value as the view model flag of this name.
        /// </summary>
        public static readonly DependencyProperty IsTitleSeparationVisibleProperty = DependencyProperty.Register(
            nameof(IsTitleSeparationVisible), typeof(bool), typeof(GurnetContentDialog), new PropertyMetadata(true));

        public bool IsTitleSeparationVisible
        {
            get => (bool) GetValue(IsTitleSeparationVisibleProperty);
            set => SetValue(IsTitleSeparationVisibleProperty, value);
        }
        
        public static readonly DependencyProperty CloseButtonStyleProperty = DependencyProperty.Register(
            nameof(CloseButtonStyle), typeof(Style), typeof(GurnetContentDialog), new PropertyMetadata(default(Style)));

        public Style CloseButtonStyle
        {
            get => (Style) GetValue(CloseButtonStyleProperty);
            set => SetValue(CloseButtonStyleProperty, value);
        }

        public static readonly DependencyProperty CloseButtonMarginProperty = DependencyProperty.Register(
            nameof(CloseButtonMargin), typeof(Thickness), typeof(GurnetContentDialog),
            new PropertyMetadata(default(Thickness)));

        public Thickness CloseButtonMargin
        {
            get => (Thickness) GetValue(CloseButtonMarginProperty);
            set => SetValue(CloseButtonMarginProperty, value);
        }

        public static readonly DependencyProperty IsCloseButtonVisibleProperty = DependencyProperty.Register(
            nameof(IsCloseButtonVisible), typeof(bool), typeof(GurnetContentDialog),
            new PropertyMetadata(true));

        [DefaultValue(false)]
        public bool IsCloseButtonVisible
        {
            get => (bool) GetValue(IsCloseButtonVisibleProperty);
            set => SetValue(IsCloseButtonVisibleProperty, value);
        }

        /// <summary>
        /// False by default; this class only stores the value.
        /// </summary>
        public static readonly DependencyProperty IsCloseButtonDefaultProperty = DependencyProperty.Register(
            nameof(IsCloseButtonDefault), typeof(bool), typeof(GurnetContentDialog), new PropertyMetadata(default(bool)));

        public bool IsCloseButtonDefault
        {
            get => (bool) GetValue(IsCloseButtonDefaultProperty);
            set => SetValue(IsCloseButtonDefaultProperty, value);
        }

        /// <summary>
        /// False by default; this class only stores the value.
        /// </summary>
        public static readonly DependencyProperty IsCloseButtonCancelProperty = DependencyProperty.Register(
            nameof(IsCloseButtonCancel), typeof(bool), typeof(GurnetContentDialog), new PropertyMetadata(default(bool)));

        public bool IsCloseButtonCancel
        {
            get => (bool) GetValue(IsCloseButtonCancelProperty);
            set => SetValue(IsCloseButtonCancelProperty, value);
        }
        
        /// <summary>
        /// Both scale factors default to 1.0, which leaves the content unscaled.
        /// </summary>
        public static readonly DependencyProperty ContentScaleXProperty = DependencyProperty.Register(
            nameof(ContentScaleX), typeof(double), typeof(GurnetContentDialog), new PropertyMetadata(1.0));

        public double ContentScaleX
        {
            get => (double) GetValue(ContentScaleXProperty);
            set => SetValue(ContentScaleXProperty, value);
        }

        public static readonly DependencyProperty ContentScaleYProperty = DependencyProperty.Register(
            nameof(ContentScaleY), typeof(double), typeof(GurnetContentDialog), new PropertyMetadata(1.0));

        public double ContentScaleY
        {
            get => (double) GetValue(ContentScaleYProperty);
            set => SetValue(ContentScaleYProperty, value);
        }

        /// <summary>
        /// Raised with the close part's own sender and arguments when that part is clicked. No
        /// result is set and the dialog is not hidden here.
        /// </summary>
        public event RoutedEventHandler? CloseButtonClick;

        /// <summary>
        /// Runs every time a template is applied, so it can run more than once for one control.
        /// </summary>
        public override void OnApplyTemplate()
        {
            // Converting the local function to a delegate creates a new delegate object on each
            // call. Delegate removal matches by target and method, though, so the -= below still
            // drops an earlier subscription on the same button. That keeps a reapplied template
            // from firing the event twice.
            RoutedEventHandler closeButtonOnClick = CloseButtonOnClick;
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_CloseButton") is IconButton closeButton)
            {
                closeButton.Click -= closeButtonOnClick;
                closeButton.Click += closeButtonOnClick;
            }

            // Passes the original sender on, so listeners see the close button, not the dialog, as
            // the sender.
            void CloseButtonOnClick(object? sender, RoutedEventArgs e)
            {
                this.CloseButtonClick?.Invoke(sender, e);
            }
        }
        
        /// <summary>
        /// Style for the element that draws the dialog's shadow; null until set.
        /// </summary>
        public static readonly DependencyProperty ShadowContainerStyleProperty =
            DependencyProperty.Register(nameof(ShadowContainerStyle), typeof(Style), typeof(GurnetContentDialog), new PropertyMetadata(default(Style)));

        public Style ShadowContainerStyle
        {
            get => (Style)GetValue(ShadowContainerStyleProperty);
            set => SetValue(ShadowContainerStyleProperty, value);
        }
    }
}
