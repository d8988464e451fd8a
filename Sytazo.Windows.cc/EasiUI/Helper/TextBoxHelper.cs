using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Sytazo.EasiUI.Helper
{
    /// <summary>
    /// 文本框的附加属性
    /// </summary>
    public static class TextBoxHelper
    {
        /// <summary>
        /// 文本框为空时显示的提示文字
        /// </summary>
        public static readonly DependencyProperty HintTextProperty = DependencyProperty.RegisterAttached(
            "HintText", typeof(string), typeof(TextBoxHelper), new PropertyMetadata(null, OnHintTextChanged));

        public static void SetHintText(DependencyObject element, string? value) => element.SetValue(HintTextProperty, value);

        public static string? GetHintText(DependencyObject element) => (string?)element.GetValue(HintTextProperty);

        private static void OnHintTextChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is not TextBox textBox)
            {
                return;
            }

            textBox.TextChanged -= OnTextChanged;
            textBox.TextChanged += OnTextChanged;
            UpdateHint(textBox);
        }

        private static void OnTextChanged(object sender, TextChangedEventArgs e) => UpdateHint((TextBox)sender);

        /// <summary>
        /// 文本为空时以提示文字作为背景，否则恢复原来的背景
        /// </summary>
        private static void UpdateHint(TextBox textBox)
        {
            var hint = GetHintText(textBox);
            if (string.IsNullOrEmpty(textBox.Text) && !string.IsNullOrEmpty(hint))
            {
                textBox.Background = new VisualBrush(new TextBlock { Text = hint, Foreground = Brushes.Gray, Margin = new Thickness(3, 1, 0, 0) })
                {
                    Stretch = Stretch.None,
                    AlignmentX = AlignmentX.Left,
                    AlignmentY = AlignmentY.Top,
                };
            }
            else
            {
                textBox.ClearValue(Control.BackgroundProperty);
            }
        }
    }
}
