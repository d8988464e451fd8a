/*
 * Reads version numbers: the running assembly's file version for the current plug-in, and the
 * Win32 file version resource of any file on disk. Reading another file reports failure as null
 * rather than throwing, and logs the cause through an optional logger.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Rennorex.Logging;

namespace Sytazo.EasiPlugins.Utils
{
    /// <summary>
    /// 版本协助器。
    /// </summary>
    internal static class VersionHelper
    {
        /// <summary>
        /// 获取当前插件的版本号文件版本。
        /// </summary>
        internal static Version GetCurrentVersion()
        {
            var version = Assembly.GetExecutingAssembly().GetCustomAttribute<AssemblyFileVersionAttribute>()?.Version;
            var versionObject = new Version(version ?? "0.0.0");
            return new Version(versionObject.Major, versionObject.Minor, versionObject.Build, 0);
        }

        /// <summary>
        /// 读取指定插件的文件版本。
        /// </summary>
        internal static Version ReadExecutableVersion(string executablePath, ILogger logger = null)
        {
            if (!File.Exists(executablePath))
            {
                logger?.Trace("无法读取版本号，因为文件不存在 " + executablePath);
                return null;
            }

            try
            {
                logger?.Trace("通过文件属性信息获取文件版本号 " + executablePath);
                // FileVersionInfo reads the version resource without loading the file as an
                // assembly. FileVersion can be null, which makes the parse below fail.
                var versionText = ReadVersionViaFileAttribute(executablePath);
                if (Version.TryParse(versionText, out var version))
                {
                    logger?.Trace("读取到版本号 " + versionText + "，格式化后为 " + version.ToString(3));
                    return version;
                }
                else
                {
                    logger?.Trace("读取到版本号 " + (versionText ?? "null") + "，无法识别此格式。");
                    return null;
                }
            }
            catch (FileLoadException) // 程序集加载过程中发生错误。
            {
                logger?.Trace("无法读取版本号，因为无法反射加载程序集。");
                return null;
            }
            catch (BadImageFormatException) // 文件不是有效的程序集，或是使用了无效格式加载。
            {
                logger?.Trace("无法读取版本号，因为插件不是有效的 .NET 程序集。");
                return null;
            }
            catch (Exception e)
            {
                // Anything else is logged as an error, but the caller still sees only null.
                logger?.Error(e, "无法读取版本号，因为发生了未知错误。");
                return null;
            }
        }

        private static string ReadVersionViaFileAttribute(string filePath)
        {
            var fileVersionInfo = FileVersionInfo.GetVersionInfo(filePath);
            return fileVersionInfo.FileVersion;
        }
    }
}
