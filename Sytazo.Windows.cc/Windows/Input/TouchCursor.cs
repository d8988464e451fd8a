using System.Windows;

namespace Sytazo.Windows.Input
{
    /// <summary>
    /// 触摸时元素上是否显示光标
    /// </summary>
    public static class TouchCursor
    {
        public enum CursorMode
        {
            /// <summary>
            /// 触摸时隐藏光标（WPF 的默认行为）
            /// </summary>
            Hidden,

            /// <summary>
            /// 触摸时仍显示元素的光标
            /// </summary>
            DefaultVisible,
        }

        public static readonly DependencyProperty IsTouchCursorVisibleProperty = DependencyProperty.RegisterAttached(
            "IsTouchCursorVisible", typeof(CursorMode), typeof(TouchCursor),
            new FrameworkPropertyMetadata(CursorMode.Hidden, FrameworkPropertyMetadataOptions.Inherits));

        public static CursorMode GetIsTouchCursorVisible(DependencyObject element) =>
            (CursorMode)element.GetValue(IsTouchCursorVisibleProperty);

        public static void SetIsTouchCursorVisible(DependencyObject element, CursorMode value) =>
            element.SetValue(IsTouchCursorVisibleProperty, value);
    }
}
