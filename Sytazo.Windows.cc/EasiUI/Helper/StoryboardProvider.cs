/*
 * Animates an element's horizontal offset. It reuses a TranslateTransform already set as the
 * RenderTransform, or puts a new one in place. Any other RenderTransform, including a
 * TransformGroup that contains a translation, is replaced and lost. The animation has no From, so
 * it starts at the current offset and eases out on a cubic curve. By WPF's defaults it replaces
 * any running X animation and holds toX when done.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace Sytazo.EasiUI.Helper
{
    /// <summary>
    /// 常用的动画
    /// </summary>
    public static class StoryboardProvider
    {
        /// <summary>
        /// 在指定时间内把元素水平平移到 <paramref name="toX"/>（相对其布局位置）
        /// </summary>
        public static void StartTranslateX(UIElement element, TimeSpan duration, double toX)
        {
            if (element.RenderTransform is not TranslateTransform transform)
            {
                transform = new TranslateTransform();
                element.RenderTransform = transform;
            }

            transform.BeginAnimation(TranslateTransform.XProperty,
                new DoubleAnimation(toX, new Duration(duration)) { EasingFunction = new CubicEase { EasingMode = EasingMode.EaseOut } });
        }
    }
}
