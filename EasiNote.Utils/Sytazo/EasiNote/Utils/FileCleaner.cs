using System;
using System.IO;
using System.Linq;
using Sytazo.IO;

namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 清理文件夹中过期的文件
    /// </summary>
    public static class FileCleaner
    {
        /// <summary>
        /// 删除 <paramref name="folder"/>（含子文件夹）中最后修改早于 <paramref name="age"/> 之前的 <paramref name="pattern"/> 文件；返回删除的个数
        /// </summary>
        public static int DeleteOlderThan(string folder, string pattern, TimeSpan age)
        {
            // A missing folder counts as nothing to delete.
            if (!Directory.Exists(folder))
            {
                return 0;
            }

            // Local time, to compare with GetLastWriteTime, which also returns local time.
            var deadline = DateTime.Now - age;
            var count = 0;
            // ToList collects the whole match before any file is deleted.
            foreach (var file in Directory.EnumerateFiles(folder, pattern, SearchOption.AllDirectories).Where(f => File.GetLastWriteTime(f) < deadline).ToList())
            {
                try
                {
                    // A locked or protected file is logged and skipped. Any other exception ends
                    // the loop.
                    File.Delete(file);
                    count++;
                }
                catch (Exception e) when (e is IOException or UnauthorizedAccessException)
                {
                    Log.Warn($"[Clean] {file} is not deleted.", e);
                }
            }

            return count;
        }
    }
}
