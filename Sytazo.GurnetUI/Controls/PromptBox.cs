/*
 * A templated prompt control. Its title, button texts and checkbox state are dependency properties
 * for the template to bind. After a template is applied, the Click of each named button part is
 * passed on as a bubbling routed event raised by the PromptBox itself. A part that is missing from
 * the template, or is not a ButtonBase, is skipped, and its event never fires. Layout and the
 * visibility flags only hold values; this class does not act on them, so the template has to.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Sytazo.GurnetUI.Controls
{
    /// <summary>
    /// 提示框：标题、内容、最多三个按钮（主、次、关闭）与一个拓展配置复选框；
    /// 按钮点击以路由事件 <see cref="PrimaryButtonClickEvent"/> 等报告
    /// </summary>
    [TemplatePart(Name = "PART_CloseButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_PrimaryButton", Type = typeof(ButtonBase))]
    [TemplatePart(Name = "PART_SecondaryButton", Type = typeof(ButtonBase))]
    public class PromptBox : ContentControl
    {
        /// <summary>
        /// Runs once for the type, before any instance is created.
        /// </summary>
        static PromptBox()
        {
            // Without this override, PromptBox would look up the ContentControl style. With it,
            // the default style keyed by PromptBox is looked up in this assembly's theme
            // dictionary.
            DefaultStyleKeyProperty.OverrideMetadata(typeof(PromptBox), new FrameworkPropertyMetadata(typeof(PromptBox)));
        }

        /// <summary>
        /// Null by default. What a null title does to the layout is left to the template.
        /// </summary>
        public static readonly DependencyProperty TitleProperty = DependencyProperty.Register(
            nameof(Title), typeof(string), typeof(PromptBox), new PropertyMetadata(null));

        /// <summary>
        /// 获取或设置标题
        /// </summary>
        public string? Title
        {
            // The cast is safe because the property is registered as string.
            get => (string?) GetValue(TitleProperty);
            set => SetValue(TitleProperty, value);
        }

        /// <summary>
        /// The default puts 16 below the title and nothing on the other sides.
        /// </summary>
        public static readonly DependencyProperty TitleMarginProperty = DependencyProperty.Register(
            nameof(TitleMargin), typeof(Thickness), typeof(PromptBox), new PropertyMetadata(new Thickness(0, 0, 0, 16)));

        /// <summary>
        /// 获取或设置标题外边距，默认在标题与内容之间留出 16
        /// </summary>
        public Thickness TitleMargin
        {
            get => (Thickness) GetValue(TitleMarginProperty);
            set => SetValue(TitleMarginProperty, value);
        }

        /// <summary>
        /// Null by default. Whether a null text hides the button is left to the template.
        /// </summary>
        public static readonly DependencyProperty PrimaryButtonTextProperty = DependencyProperty.Register(
            nameof(PrimaryButtonText), typeof(string), typeof(PromptBox), new PropertyMetadata(null));

        /// <summary>
        /// 获取或设置主按钮文字
        /// </summary>
        public string? PrimaryButtonText
        {
            get => (string?) GetValue(PrimaryButtonTextProperty);
            set => SetValue(PrimaryButtonTextProperty, value);
        }

        /// <summary>
        /// Null by default, like the primary text.
        /// </summary>
        public static readonly DependencyProperty SecondaryButtonTextProperty = DependencyProperty.Register(
            nameof(SecondaryButtonText), typeof(string), typeof(PromptBox), new PropertyMetadata(null));

        /// <summary>
        /// 获取或设置次按钮文字
        /// </summary>
        public string? SecondaryButtonText
        {
            get => (string?) GetValue(SecondaryButtonTextProperty);
            set => SetValue(SecondaryButtonTextProperty, value);
        }

        /// <summary>
        /// False by default.
        /// </summary>
        public static readonly DependencyProperty IsCloseButtonVisibleProperty = DependencyProperty.Register(
            nameof(IsCloseButtonVisible), typeof(bool), typeof(PromptBox), new PropertyMetadata(false));

        /// <summary>
        /// 获取或设置是否显示关闭按钮
        /// </summary>
        public bool IsCloseButtonVisible
        {
            get => (bool) GetValue(IsCloseButtonVisibleProperty);
            set => SetValue(IsCloseButtonVisibleProperty, value);
        }

        /// <summary>
        /// Defaults to Horizontal.
        /// </summary>
        public static readonly DependencyProperty LayoutProperty = DependencyProperty.Register(
            nameof(Layout), typeof(PromptBoxLayout), typeof(PromptBox), new PropertyMetadata(PromptBoxLayout.Horizontal));

        /// <summary>
        /// 获取或设置按钮布局
        /// </summary>
        public PromptBoxLayout Layout
        {
            get => (PromptBoxLayout) GetValue(LayoutProperty);
            set => SetValue(LayoutProperty, value);
        }

        /// <summary>
        /// False by default, so the checkbox is shown only when asked for.
        /// </summary>
        public static readonly DependencyProperty IsExtensionConfigCheckBoxVisibleProperty = DependencyProperty.Register(
            nameof(IsExtensionConfigCheckBoxVisible), typeof(bool), typeof(PromptBox), new PropertyMetadata(false));

        /// <summary>
        /// 获取或设置拓展配置复选框是否可见
        /// </summary>
        public bool IsExtensionConfigCheckBoxVisible
        {
            get => (bool) GetValue(IsExtensionConfigCheckBoxVisibleProperty);
            set => SetValue(IsExtensionConfigCheckBoxVisibleProperty, value);
        }

        /// <summary>
        /// Null by default.
        /// </summary>
        public static readonly DependencyProperty ExtensionConfigTextProperty = DependencyProperty.Register(
            nameof(ExtensionConfigText), typeof(string), typeof(PromptBox), new PropertyMetadata(null));

        /// <summary>
        /// 获取或设置拓展配置复选框文本
        /// </summary>
        public string? ExtensionConfigText
        {
            get => (string?) GetValue(ExtensionConfigTextProperty);
            set => SetValue(ExtensionConfigTextProperty, value);
        }

        /// <summary>
        /// Binds two-way by default, so a binding on this property writes the user's tick back to
        /// its source without setting Mode=TwoWay.
        /// </summary>
        public static readonly DependencyProperty IsExtensionConfigCheckBoxCheckedProperty = DependencyProperty.Register(
            nameof(IsExtensionConfigCheckBoxChecked), typeof(bool), typeof(PromptBox),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        /// <summary>
        /// 获取或设置拓展配置复选框是否选中
        /// </summary>
        public bool IsExtensionConfigCheckBoxChecked
        {
            get => (bool) GetValue(IsExtensionConfigCheckBoxCheckedProperty);
            set => SetValue(IsExtensionConfigCheckBoxCheckedProperty, value);
        }

        /// <summary>
        /// Bubbles: the event travels from the PromptBox up through its ancestors, so any ancestor
        /// can handle the clicks of a prompt inside it.
        /// </summary>
        public static readonly RoutedEvent CloseButtonClickEvent = EventManager.RegisterRoutedEvent(
            nameof(CloseButtonClick), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PromptBox));

        /// <summary>
        /// 关闭按钮被点击
        /// </summary>
        public event RoutedEventHandler CloseButtonClick
        {
            // Handlers are kept in the element's routed-event store, so they can also be added
            // with AddHandler on the PromptBox.
            add => AddHandler(CloseButtonClickEvent, value);
            remove => RemoveHandler(CloseButtonClickEvent, value);
        }

        /// <summary>
        /// Registered the same way as the close event: bubbling, with a plain RoutedEventHandler.
        /// </summary>
        public static readonly RoutedEvent PrimaryButtonClickEvent = EventManager.RegisterRoutedEvent(
            nameof(PrimaryButtonClick), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PromptBox));

        /// <summary>
        /// 主按钮被点击
        /// </summary>
        public event RoutedEventHandler PrimaryButtonClick
        {
            add => AddHandler(PrimaryButtonClickEvent, value);
            remove => RemoveHandler(PrimaryButtonClickEvent, value);
        }

        /// <summary>
        /// Registered the same way as the close and primary events.
        /// </summary>
        public static readonly RoutedEvent SecondaryButtonClickEvent = EventManager.RegisterRoutedEvent(
            nameof(SecondaryButtonClick), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(PromptBox));

        /// <summary>
        /// 次按钮被点击
        /// </summary>
        public event RoutedEventHandler SecondaryButtonClick
        {
            add => AddHandler(SecondaryButtonClickEvent, value);
            remove => RemoveHandler(SecondaryButtonClickEvent, value);
        }

        /// <summary>
        /// Can run more than once, for example when Template changes, so each button part is wired
        /// through Forward.
        /// </summary>
        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            // Each part is looked up on its own, so the order of these three calls does not
            // matter.
            Forward("PART_CloseButton", OnCloseButtonClick);
            Forward("PART_PrimaryButton", OnPrimaryButtonClick);
            Forward("PART_SecondaryButton", OnSecondaryButtonClick);
        }

        /// <summary>
        /// Subscribes handler to the Click of the named part, if the current template has such a
        /// part.
        /// </summary>
        private void Forward(string partName, RoutedEventHandler handler)
        {
            // GetTemplateChild returns null for a missing part, and the type check also rejects a
            // part of another type, so a template may leave out any button.
            if (GetTemplateChild(partName) is ButtonBase button)
            {
                // Removing first leaves exactly one subscription if the same button is met again,
                // so one click raises one routed event, not several.
                button.Click -= handler;
                button.Click += handler;
            }
        }

        /// <summary>
        /// The source is this PromptBox, not the inner button. The button's own Click is not marked
        /// handled, so it keeps bubbling as well.
        /// </summary>
        private void OnCloseButtonClick(object sender, RoutedEventArgs e) => RaiseEvent(new RoutedEventArgs(CloseButtonClickEvent, this));

        /// <summary>
        /// Same as for the close button, with the primary event.
        /// </summary>
        private void OnPrimaryButtonClick(object sender, RoutedEventArgs e) => RaiseEvent(new RoutedEventArgs(PrimaryButtonClickEvent, this));

        /// <summary>
        /// Same as for the close button, with the secondary event.
        /// </summary>
        private void OnSecondaryButtonClick(object sender, RoutedEventArgs e) => RaiseEvent(new RoutedEventArgs(SecondaryButtonClickEvent, this));
    }
}
