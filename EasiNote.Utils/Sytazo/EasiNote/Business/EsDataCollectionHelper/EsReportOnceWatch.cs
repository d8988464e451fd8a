/*
 * Reports the OS, architecture, runtime and app version at most once per app version. The last
 * reported version is stored in the default app config under one key, and a report goes out only
 * when the running version differs from the stored one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Sytazo.EasiNote.Business.EsDataCollectionHelper
{
    /// <summary>
    /// 每个版本只上报一次本机环境
    /// </summary>
    public static class EsReportOnceWatch
    {
        public static void TryReportOnce()
        {
            const string key = "EsReportOnce.Version";
            if (EN.AppConfigs.Default[key] == EN.Info.Version)
            {
                return;
            }

            // The version is stored before reporting. If the report throws, or CollectionEs is
            // null, nothing is sent again for this version.
            EN.AppConfigs.Default[key] = EN.Info.Version;
            OSEnvironmentReporter.Report();
        }
    }

    /// <summary>
    /// 上报操作系统与运行时
    /// </summary>
    public static class OSEnvironmentReporter
    {
        public static void Report() =>
            EN.CollectionEs?.Business.Report("Environment", "OS_Environment", "", ErrorLevel.Business, "", new Dictionary<string, string>
            {
                ["os"] = RuntimeInformation.OSDescription,
                ["architecture"] = RuntimeInformation.OSArchitecture.ToString(),
                ["runtime"] = RuntimeInformation.FrameworkDescription,
                ["app_version"] = EN.Info.Version,
            });
    }
}
