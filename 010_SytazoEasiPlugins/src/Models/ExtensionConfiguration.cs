/*
 * Exposes plug-in settings stored as strings in the Configuration base. List properties are saved
 * as newline-joined text and read back through StringToList, while scalar settings fall back to
 * defaults when unset.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sytazo.Configurations;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.Models
{
    internal class ExtensionConfiguration : Configuration
    {
        /// <summary>
        /// Extension reads and writes this key, not one named after the property.
        /// </summary>
        private const string ExtensionsKey = "NetExtensions";
        public IEnumerable<string> StorageExtension
            {
                get => StringToList(GetString("StorageExtension"));
                set => SetValue(ListToString(value), "StorageExtension");
            }

        public IEnumerable<string> Extension
            {
                get => StringToList(GetString(ExtensionsKey));
                set => SetValue(ListToString(value), ExtensionsKey);
            }
        public IEnumerable<string> WebExtensions
            {
                get => StringToList(GetString("WebExtensions"));
                set => SetValue(ListToString(value), "WebExtensions");
            }
        public IEnumerable<string> AutoInstallBlacklist
            {
                get => StringToList(GetString("AutoInstallBlacklist"));
                set => SetValue(ListToString(value), "AutoInstallBlacklist");
            }


        public string Host => GetString("Host") ?? "https://exstore.example";


        /// <summary>
        /// Only the value "Detail", in any letter case, gives LogLevel.Detail; any other value
        /// gives Message.
        /// </summary>
        public LogLevel LogLevel =>
            string.Equals(GetString("LogLevel").ToString(), "Detail", StringComparison.OrdinalIgnoreCase) ? LogLevel.Detail : LogLevel.Message;

        public int OtaDelay => GetInt32("OtaDelay") ?? 5000;

        /// <summary>
        /// Splits on "\n" and trims "\r" so CRLF text works, dropping empty lines: "a\r\n\r\nb"
        /// gives "a" and "b". The query is lazy, so the split reruns on each enumeration.
        /// </summary>
        private static IEnumerable<string> StringToList(string str)
        {
            return str.Split('\n')
                .Where(temp => !string.IsNullOrEmpty(temp))
                .Select(temp => temp.Trim('\r'))
                .Where(temp => !string.IsNullOrEmpty(temp));
        }

        private static string ListToString(IEnumerable<string> list)
        {
            return string.Join("\n", list);
        }
    }
}
