/*
 * Reports the version, product name and assembly metadata for a given assembly, or for the entry
 * assembly when none is given. Version is read once per instance from the entry assembly's file,
 * whatever assembly was passed in. ProductName and the indexer look their attributes up again on
 * every access.
 */
using System.Diagnostics;
using System.Reflection;

namespace Sytazo.EasiNote
{
    /// <summary>
    /// 程序的版本信息
    /// </summary>
    public class AppInfo
    {
        /// <summary>
        /// 程序的版本号（入口程序的文件版本，如 "5.2.4.1234"）
        /// </summary>
        public string Version { get; } = ReadVersion();

        /// <summary>
        /// Null after the parameterless constructor. ProductName and the indexer then fall back to
        /// the entry assembly.
        /// </summary>
        private readonly Assembly? _assembly;

        /// <summary>
        /// 产品名（入口程序集的 AssemblyProduct）
        /// </summary>
        public string ProductName => (_assembly ?? Assembly.GetEntryAssembly())?.GetCustomAttribute<AssemblyProductAttribute>()?.Product ?? "EasiNote";

        public AppInfo()
        {
        }

        /// <summary>
        /// 读取 <paramref name="assembly"/> 的信息
        /// </summary>
        public AppInfo(Assembly assembly)
        {
            _assembly = assembly;
        }

        /// <summary>
        /// 程序集的 AssemblyMetadata 值（如 "ProductFamily"）；没有时抛出 <see cref="KeyNotFoundException"/>
        /// </summary>
        public string this[string key] =>
            (_assembly ?? Assembly.GetEntryAssembly())?.GetCustomAttributes<AssemblyMetadataAttribute>().FirstOrDefault(a => a.Key == key)?.Value
            ?? throw new KeyNotFoundException(key);

        private static string ReadVersion()
        {
            var location = Assembly.GetEntryAssembly()?.Location;
            var version = string.IsNullOrEmpty(location) ? null : FileVersionInfo.GetVersionInfo(location).FileVersion;
            return string.IsNullOrEmpty(version) ? "0.0.0.0" : version;
        }
    }
}
