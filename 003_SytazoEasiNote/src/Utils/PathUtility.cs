/*
 * Deletes up to number files at the top level of the user temp folder, oldest last write first,
 * keeping only those whose path matches the pattern. Every error is swallowed, so a locked file is
 * skipped but still counts toward number. Zero or a negative number deletes nothing.
 */
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Sytazo.EasiNote.Utils;

internal static class PathUtility
{
    #region Public methods

    /// <summary>
    /// 清理临时文件，按时间排序清理若干个
    /// </summary>
    public static void ClearTempPath(int number)
    {
        try
        {
            // Unanchored and tested against the full path, so "mytmp12.tmp" matches through its
            // "tmp12.tmp" part.
            var regex = new Regex("tmp[\\w]{0,4}\\.tmp", RegexOptions.IgnoreCase);
            foreach (var file in Directory.GetFiles(Path.GetTempPath(), "*.tmp", SearchOption.TopDirectoryOnly)
                         .Where(f => regex.IsMatch(f))
                         .OrderBy(f => new FileInfo(f).LastWriteTime)
                         .Take(number)
                         .ToList())
            {
                try
                {
                    File.Delete(file);
                }
                catch (System.Exception)
                {
                }
            }
        }
        catch (System.Exception)
        {
        }
    }

    #endregion
}
