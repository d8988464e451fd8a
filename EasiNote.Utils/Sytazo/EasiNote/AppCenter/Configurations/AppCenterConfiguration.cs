/*
 * Reads the app-center kind from configuration; a missing value becomes an empty string.
 */
using Sytazo.Configurations;

namespace Sytazo.EasiNote.AppCenter.Configurations
{
    /// <summary>
    /// 应用中心的配置
    /// </summary>
    public class AppCenterConfiguration : Configuration
    {
        /// <summary>
        /// 应用中心的类型："Plugin" 为插件应用中心
        /// </summary>
        public string Kind => GetString() ?? string.Empty;

        /// <summary>
        /// The comparison is exact and case-sensitive, so "plugin" or an empty kind gives false.
        /// </summary>
        public bool IsPluginAppCenter() => Kind == "Plugin";
    }
}
