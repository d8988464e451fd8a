/*
 * Makes sure the CoursewareCache folder exists under the application data folder.
 * Directory.CreateDirectory does nothing when the folder is already there.
 */
using System.IO;

namespace Sytazo.EasiNote.CoursewareStorage.CommonService
{
    /// <summary>
    /// 本地课件存储：课件缓存所在的文件夹
    /// </summary>
    public static class CoursewareStorageInitializer
    {
        public static void Initialize() => Directory.CreateDirectory(Path.Combine(EN.Path.ApplicationDataFolder, "CoursewareCache"));
    }
}
