using System.Windows;

namespace Sytazo.Windows
{
    /// <summary>
    /// 标记自己独占处理指针输入的元素（如可拖动旋转的三维视图）
    /// </summary>
    public static class ExclusiveModeFilter
    {
        public static readonly DependencyProperty IsExclusiveModeProperty = DependencyProperty.RegisterAttached(
            "IsExclusiveMode", typeof(bool), typeof(ExclusiveModeFilter), new PropertyMetadata(false));

        public static void SetIsExclusiveMode(UIElement element, bool value) => element.SetValue(IsExclusiveModeProperty, value);

        public static bool GetIsExclusiveMode(UIElement element) => (bool) element.GetValue(IsExclusiveModeProperty);
    }
}
