#nullable disable

using System;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiPlugins.Models
{
    public static class VersionalPackageExtensions
    {
        /// <summary>
        /// 获取包的版本。
        /// </summary>
        /// <returns></returns>
        public static Version GetVersion(this IVersionalPackage package)
        {
            // 如果版本未知，代表的是 0。
            if (string.IsNullOrWhiteSpace(package.Version))
            {
                return new Version(0, 0, 0, 0);
            }

            // 如果版本已知，转换成功则返回所获得的版本号，失败则返回默认为 0。
            if (Version.TryParse(package.Version, out var version))
            {
                // The parsed value is returned as it is, including any revision part.
                return version;
            }
            else
            {
                // 版本号解析失败则认为是最古老的版本。
                return new Version(0, 0, 0, 0);
            }
        }

        /// <summary>
        /// 获取包三段式格式化格式的版本。
        /// </summary>
        public static string GetVersionString(this IVersionalPackage package)
        {
            var version = package.GetVersion();
            return new Version(version.Major, version.Minor, Math.Max(version.Build, 0)).ToString(3);
        }

        /// <summary>
        /// 设置包的版本。
        /// </summary>
        public static void SetVersion(this IVersionalPackage package, Version version)
        {
            package.Version = version.ToString(3);
        }

        /// <summary>
        /// 获取适用于文件系统的包版本。
        /// </summary>
        /// <returns></returns>
        public static string GetSafeVersionalFileSystemName(this IVersionalPackage package)
        {
            var version = package.Version;
            if (string.IsNullOrWhiteSpace(version))
            {
                return GetVersionString(package);
            }

            // Text that is not blank is kept as written rather than parsed, and is passed through
            // ReplaceInvalidFileSystemChars with '-'. Blank text instead falls back to "0.0.0".
            version = version.ReplaceInvalidFileSystemChars('-');
            return version;
        }
    }
}
