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

        private static string ReadVersion()
        {
            var location = Assembly.GetEntryAssembly()?.Location;
            var version = string.IsNullOrEmpty(location) ? null : FileVersionInfo.GetVersionInfo(location).FileVersion;
            return string.IsNullOrEmpty(version) ? "0.0.0.0" : version;
        }
    }
}
