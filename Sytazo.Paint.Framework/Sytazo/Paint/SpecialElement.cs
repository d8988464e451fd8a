/*
 * Declares five attached boolean properties through which elements choose which sections a
 * property panel shows, with getters that read them from an Element. All of them go through one
 * private helper with SpecialElement as owner, so only the default differs between them.
 * Arrangement settings and element animation show unless an element turns them off, while font
 * style, basic font style and always-visible slide animation stay off unless an element sets them.
 */
using System.Windows;
using Sytazo.Paint.Framework;

namespace Sytazo.Paint
{
    /// <summary>
    /// 元素在属性面板上显示哪些设置（附加属性，由各元素设置）
    /// </summary>
    public static class SpecialElement
    {
        public static readonly DependencyProperty IsFontStyleVisibleProperty = Register("IsFontStyleVisible", false);

        public static readonly DependencyProperty IsFontStyleBasicProperty = Register("IsFontStyleBasic", false);

        public static readonly DependencyProperty IsArrangeSettingVisibleProperty = Register("IsArrangeSettingVisible", true);

        public static readonly DependencyProperty IsAlwaysSlideAnimationVisibleProperty = Register("IsAlwaysSlideAnimationVisible", false);

        public static readonly DependencyProperty IsElementAnimationVisibleProperty = Register("IsElementAnimationVisible", true);

        /// <summary>
        /// 是否显示字体设置
        /// </summary>
        public static bool GetIsFontStyleVisible(Element element) => (bool)element.GetValue(IsFontStyleVisibleProperty);

        /// <summary>
        /// 是否只显示基本的字体设置
        /// </summary>
        public static bool GetIsFontStyleBasic(Element element) => (bool)element.GetValue(IsFontStyleBasicProperty);

        /// <summary>
        /// 是否显示排列设置
        /// </summary>
        public static bool GetIsArrangeSettingVisible(Element element) => (bool)element.GetValue(IsArrangeSettingVisibleProperty);

        /// <summary>
        /// 选中时是否总显示幻灯片动画
        /// </summary>
        public static bool GetIsAlwaysSlideAnimationVisible(Element element) => (bool)element.GetValue(IsAlwaysSlideAnimationVisibleProperty);

        /// <summary>
        /// 是否显示对象动画
        /// </summary>
        public static bool GetIsElementAnimationVisible(Element element) => (bool)element.GetValue(IsElementAnimationVisibleProperty);

        /// <summary>
        /// An element that never sets a property reads defaultValue, and because the registered
        /// type is bool the getters' casts hold. WPF rejects registering the same name twice for
        /// one owner, so each name must be new.
        /// </summary>
        private static DependencyProperty Register(string name, bool defaultValue) =>
            DependencyProperty.RegisterAttached(name, typeof(bool), typeof(SpecialElement), new PropertyMetadata(defaultValue));
    }
}
