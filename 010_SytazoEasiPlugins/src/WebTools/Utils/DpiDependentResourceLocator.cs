using Sytazo.EasiNote.UI;
using Sytazo.Windows.Dpi;
using Sytazo.Windows;
using Sytazo.EasiPlugins.WebTools.Models;

namespace Sytazo.EasiPlugins.WebTools.Utils
{
    /// <summary>
    /// 依据当前系统 DPI 缩放倍数，选择需要的资源 URL
    /// </summary>
    public static class DpiDependentResourceLocator
    {
        /// <summary>
        /// Only the horizontal factor is checked, and only a factor above 1.25 picks the 2x assets.
        /// So 125% uses the 1x icon and 150% uses the 2x one.
        /// </summary>
        private static int DpiScaleFactor => Sytazo.Windows.Dpi.System.FactorX > 1.25 ? 2 : 1;

        /// <summary>
        /// 获取图标 URL ，支持 DPI 自适应。
        /// </summary>
        /// <returns></returns>
        public static string GetIcon(this ExtensionUIItem item)
            => DpiScaleFactor == 2 ? item.Icon_2x : item.Icon;

        /// <summary>
        /// 获取授课工具栏图标 URL ，支持 DPI 自适应。
        /// </summary>
        /// <returns></returns>
        public static string GetWindowIcon(this ExtensionUIItem item)
            => DpiScaleFactor == 2 ? item.WindowIcon_2x : item.WindowIcon;

        /// <summary>
        /// 获取插件栏图标 URL ，支持 DPI 自适应。
        /// </summary>
        /// <returns></returns>
        public static string GetTabUIIcon(this ExtensionUIItem item)
            => DpiScaleFactor == 2 ? item.IconTabUI_2x : item.IconTabUI;
    }
}
