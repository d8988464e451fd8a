/*
 * Builds a WPF window, not yet shown, hosting a WebBrowser inside a DockPanel, and stores the
 * caller's context in Tag so later code can tell which app the page belongs to. Size, full-screen
 * mode and an optional close button are applied before navigation starts; the caller decides when
 * to show the window.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Sytazo.EasiNote.UI.CommonWindow.BrowserContexts;

namespace Sytazo.EasiNote.UI.CommonWindow
{
    /// <summary>
    /// 通用浏览器窗口：在程序内打开网页（插件、工具）
    /// </summary>
    public static class CommonBrowserCallbackInvoker
    {
        /// <summary>
        /// 创建（不显示）打开 <paramref name="url"/> 的窗口，窗口的 Tag 为 <paramref name="context"/>
        /// </summary>
        /// <param name="isFullScreen">是否全屏（无边框、最大化）</param>
        /// <param name="width">窗口宽度；为 null 时用默认大小</param>
        /// <param name="height">窗口高度；为 null 时用默认大小</param>
        /// <param name="closeButtonMargin">网页上方靠右的关闭按钮的边距；为 null 时没有这个按钮</param>
        public static Window CreateBrowserWithCommonBrowserCallback(CommonBrowserContext context, string url, string title,
            ImageSource? icon, Window? owner, bool isFullScreen, double? width, double? height, Thickness? closeButtonMargin)
        {
            var browser = new WebBrowser();
            var content = new DockPanel();
            var window = new Window
            {
                Title = title,
                Icon = icon,
                Owner = owner,
                Tag = context,
                Content = content,
                WindowStartupLocation = owner is null ? WindowStartupLocation.CenterScreen : WindowStartupLocation.CenterOwner,
            };
            // Width and Height are set only when given, otherwise WPF's default size applies.
            if (width is { } w) window.Width = w;
            if (height is { } h) window.Height = h;
            // Removes the border and maximizes; any explicit width and height still apply if the
            // window is later restored.
            if (isFullScreen)
            {
                window.WindowStyle = WindowStyle.None;
                window.WindowState = WindowState.Maximized;
            }

            if (closeButtonMargin is { } margin)
            {
                var close = new Button
                {
                    Content = "×",
                    Width = 32,
                    Height = 32,
                    Margin = margin,
                    HorizontalAlignment = HorizontalAlignment.Right,
                };
                // Docked to the top, so the browser, added last, fills the remaining space below
                // it under DockPanel's default last-child fill.
                DockPanel.SetDock(close, Dock.Top);
                // The lambda captures this window, so the button closes the window that contains
                // it.
                close.Click += (_, _) => window.Close();
                content.Children.Add(close);
            }

            // 网页是原生窗口，控件不能叠在它上面，所以关闭按钮放在它上方
            content.Children.Add(browser);

            // Navigation starts right away, before the window is shown.
            browser.Navigate(url);
            return window;
        }
    }
}
