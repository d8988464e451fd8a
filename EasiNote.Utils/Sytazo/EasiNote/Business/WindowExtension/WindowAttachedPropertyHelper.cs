/*
 * Registers two bool attached properties for windows, both defaulting to false, with getters only.
 * Values are written through the window's SetValue with the public DependencyProperty fields.
 */
using System.Windows;

namespace Sytazo.EasiNote.Business.WindowExtension
{
    /// <summary>
    /// 窗口上记录启动状态的附加属性
    /// </summary>
    public static class WindowAttachedPropertyHelper
    {
        /// <summary>
        /// 窗口是否是启动时显示的主窗口
        /// </summary>
        public static readonly DependencyProperty IsWindowAssociatedWithStartupProperty = DependencyProperty.RegisterAttached(
            "IsWindowAssociatedWithStartup", typeof(bool), typeof(WindowAttachedPropertyHelper), new PropertyMetadata(false));

        /// <summary>
        /// 窗口的内容是否已呈现（ContentRendered 之后）
        /// </summary>
        public static readonly DependencyProperty IsRenderedProperty = DependencyProperty.RegisterAttached(
            "IsRendered", typeof(bool), typeof(WindowAttachedPropertyHelper), new PropertyMetadata(false));

        /// <summary>
        /// Unboxes the stored value. A window on which the value was never set returns the metadata
        /// default, false.
        /// </summary>
        public static bool GetIsWindowAssociatedWithStartup(Window window) => (bool) window.GetValue(IsWindowAssociatedWithStartupProperty);

        /// <summary>
        /// Plain PropertyMetadata sets no inheritance, so only the window's own value is read, and
        /// child elements do not see it.
        /// </summary>
        public static bool GetIsRendered(Window window) => (bool) window.GetValue(IsRenderedProperty);
    }
}
