/*
 * Deletes aged files through FileCleaner. Logs go after 30 days and temp files after 7 days, and
 * the SlideTake cache under the temp folder is passed a zero age limit.
 */
using System;
using System.IO;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;

namespace Sytazo.EasiNote.Cloud.Tasks.CleanTask;

/// <summary>
/// 清理 30 天前的日志
/// </summary>
internal static class CleanLogTask
{
    /// <summary>
    /// Only the *.log pattern is passed, so other files in the log folder are not matched.
    /// </summary>
    public static void ClearLogs() => FileCleaner.DeleteOlderThan(Log.Folder, "*.log", TimeSpan.FromDays(30));
}

/// <summary>
/// 清理程序的临时文件夹
/// </summary>
internal static class ClearTempDirectoriesTask
{
    /// <summary>
    /// 删除 7 天前的临时文件
    /// </summary>
    public static void ClearTempDirectories() => FileCleaner.DeleteOlderThan(EN.Path.TempFolder, "*", TimeSpan.FromDays(7));

    /// <summary>
    /// 删除页面截图的缓存
    /// </summary>
    public static void ClearSlideTakeCacheFolder() => FileCleaner.DeleteOlderThan(Path.Combine(EN.Path.TempFolder, "SlideTake"), "*", TimeSpan.Zero);
}
