/*
 * Typed view over the key-value Configuration store for the extension service. Each file list is
 * kept as one newline-separated string per key. The server host and update delay fall back to
 * defaults when their key yields null, and the log level is Message unless the stored text says
 * Detail.
 */
#nullable disable

using System;
using System.Collections.Generic;
using System.Linq;
using Sytazo.Configurations;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.Models
{
    /// <summary>
    /// 插件服务应用程序的配置。
    /// </summary>
    internal class ExtensionConfiguration : Configuration
    {
        #region Core

        /// <summary>
        /// 存储文件中要管理的扩展文件清单（文件相对路径）。
        /// </summary>
        public IEnumerable<string> StorageExtension
        {
            get => StringToList(GetString(nameof(StorageExtension)));
            set => SetValue(ListToString(value), nameof(StorageExtension));
        }

        /// <summary>
        /// 当前正在应用中的扩展文件清单（完整文件路径）。
        /// </summary>
        public IEnumerable<string> Extension
        {
            // Stored under "NetExtensions" rather than under the property name, so the stored key
            // does not follow the property's name.
            get => StringToList(GetString(ExtensionsKey));
            set => SetValue(ListToString(value), ExtensionsKey);
        }

        /// <summary>
        /// 网页扩展文件清单（文本框中可以使用 JavaScript 等）。
        /// </summary>
        public IEnumerable<string> WebExtensions
        {
            get => StringToList(GetString(nameof(WebExtensions)));
            set => SetValue(ListToString(value), nameof(WebExtensions));
        }

        /// <summary>
        /// 不自动更新的插件清单（文件相对路径）。
        /// </summary>
        public IEnumerable<string> AutoInstallBlacklist
        {
            get => StringToList(GetString(nameof(AutoInstallBlacklist)));
            set => SetValue(ListToString(value), nameof(AutoInstallBlacklist));
        }

        #endregion

        #region Advanced

        /// <summary>
        /// 服务器主机地址。
        /// 默认值为“https://exstore.example”。
        /// </summary>
        public string Host
        {
            // A null value from the store gives the built-in host.
            get => GetString(nameof(Host)) ?? "https://exstore.example";
        }

        /// <summary>
        /// 日志等级。
        /// 默认值为“Message”。
        /// </summary>
        public LogLevel LogLevel
        {
            // Only the text "Detail", compared case-insensitively, selects LogLevel.Detail; any
            // other stored value gives Message.
            get => string.Equals(GetString(nameof(LogLevel)).ToString(), "Detail", StringComparison.OrdinalIgnoreCase) ? LogLevel.Detail : LogLevel.Message;
        }

        #endregion

        /// <summary>
        /// 自动更新操作的间隔时间。
        /// 默认值为 5000 毫秒。
        /// </summary>
        public int OtaDelay => GetInt32(nameof(OtaDelay)) ?? 5000;

        private const string ExtensionsKey = "NetExtensions";

        private static IEnumerable<string> StringToList(string str)
        {
            // Splits on '\n', drops empty pieces, trims '\r' and drops pieces left empty. So
            // "a\r\n\r\nb" reads back as a and b, and Windows line endings are tolerated.
            return str.Split('\n').Where(temp => !string.IsNullOrEmpty(temp)).Select(temp => temp.Trim('\r')).Where(temp => !string.IsNullOrEmpty(temp));
        }

        private static string ListToString(IEnumerable<string> list)
        {
            // An item that itself contains a line break is read back as several items.
            return string.Join("\n", list);
        }
    }
}
