using System;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiPlugins.Models;

public static class VersionalPackageExtensions
{
    public static Version GetVersion(this IVersionalPackage package)
    {
        if (string.IsNullOrWhiteSpace(package.Version)) return new Version(0, 0, 0, 0);
        if (Version.TryParse(package.Version, out var version)) return version;
        return new Version(0, 0, 0, 0);
    }

    public static string GetVersionString(this IVersionalPackage package)
    {
        var version = package.GetVersion();
        // Build is -1 when only two parts were given, so "1.2" becomes "1.2.0" instead of failing.
        return new Version(version.Major, version.Minor, Math.Max(version.Build, 0)).ToString(3);
    }

    public static void SetVersion(this IVersionalPackage package, Version version)
    {
        package.Version = version.ToString(3);
    }

    /// <summary>
    ///     获取安全合理的、可用于文件系统的版本号。
    /// </summary>
    /// <param name="package">版本化的文件包。</param>
    /// <returns>文件系统下安全合理的版本号</returns>
    public static string GetSafeVersionalFileSystemName(this IVersionalPackage package)
    {
        var version = package.Version;
        if (string.IsNullOrWhiteSpace(version)) return package.GetVersionString();
        // Works on the raw text rather than the parsed version, so non-numeric labels survive in
        // the name.
        version = FileNameHelper.ReplaceInvalidFileSystemChars(version, '-');

        return version;
    }
}
