/*
 * Each of the first three static tasks hands one cache folder, a file pattern and an age limit to
 * FileCleaner.DeleteOlderThan. The last task copies the courseware database aside.
 */
using System;
using System.IO;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiNote.Business.CleanTask
{
    /// <summary>
    /// 清理 90 天未用的课件缓存
    /// </summary>
    public static class CleanCoursewareCacheTask
    {
        public static void ClearCoursewareCache() =>
            FileCleaner.DeleteOlderThan(Path.Combine(EN.Path.ApplicationDataFolder, "CoursewareCache"), "*", TimeSpan.FromDays(90));
    }

    /// <summary>
    /// 清理 30 天未用的课件组件缓存
    /// </summary>
    public static class CleanCoursewareComponentCacheTask
    {
        public static void CleanCoursewareComponentCache() =>
            FileCleaner.DeleteOlderThan(Path.Combine(EN.Path.ApplicationDataFolder, "CoursewareComponents"), "*", TimeSpan.FromDays(30));
    }

    /// <summary>
    /// 清理 30 天未更新的用户头像
    /// </summary>
    public static class CleanUserAvatarFileTask
    {
        /// <summary>
        /// Only .png files in the folder are passed on; the other tasks pass "*" for every file.
        /// </summary>
        public static void Clean() => FileCleaner.DeleteOlderThan(Path.Combine(EN.Path.ApplicationDataFolder, "Avatar"), "*.png", TimeSpan.FromDays(30));
    }

    /// <summary>
    /// 备份课件数据库（Courseware.db → Courseware.db.bak）
    /// </summary>
    public static class BackupCoursewareDbTask
    {
        public static void BuildCoursewareDbFileCache()
        {
            var db = Path.Combine(EN.Path.ApplicationDataFolder, "Courseware.db");
            if (File.Exists(db))
            {
                // Overwrite is on, so each run replaces the previous .bak and only the latest copy
                // is kept. With no database file, nothing is copied.
                File.Copy(db, db + ".bak", true);
            }
        }
    }
}
