/*
 * Sets the log folder from configuration, then writes a first log line with the product name,
 * version and command options.
 */
using System.IO;
using Sytazo.Configurations;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.LogConfigurations
{
    /// <summary>
    /// 按配置设置程序的日志
    /// </summary>
    public static class ENLoggerConfiguration
    {
        /// <summary>
        /// 日志写到配置 "Log.Folder" 所指的文件夹；没有配置时写到程序数据文件夹的 Log 下
        /// </summary>
        public static void ConfigureLog(IAppConfigurator configs)
        {
            // An empty string counts as unset, like null, and falls back to the Log folder under
            // the application data folder.
            Log.Folder = configs.Default["Log.Folder"] is { Length: > 0 } folder
                ? folder
                : Path.Combine(EN.Path.ApplicationDataFolder, "Log");
            // The folder is set first so that this opening line already goes to the chosen folder.
            Log.Info($"[Log] {EN.Info.ProductName} {EN.Info.Version} {EN.CommandOptions}");
        }
    }
}
