using System.Windows;

namespace Sytazo.EasiNote.UI.CommonWindow.BrowserContexts
{
    /// <summary>
    /// 通用浏览器窗口打开的网页所属的应用
    /// </summary>
    public class CommonBrowserContext
    {
        /// <summary>
        /// 网页所属应用（插件、工具）的资源 Id
        /// </summary>
        public string? AppResourceId { get; set; }

        /// <summary>
        /// 网页是否属于插件或元素
        /// </summary>
        public bool IsPluginOrElement { get; set; }

        /// <summary>
        /// 显示网页的窗口，创建窗口后设置
        /// </summary>
        public Window? Window { get; set; }
    }
}
