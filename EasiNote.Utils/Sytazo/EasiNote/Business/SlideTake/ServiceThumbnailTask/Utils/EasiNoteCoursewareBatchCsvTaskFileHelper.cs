/*
 * Reads the CSV file asynchronously, one line at a time, and yields each valid pair as soon as it
 * is read, so the whole file is never held in memory.
 */
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace Sytazo.EasiNote.Business.SlideTake.ServiceThumbnailTask.Utils
{
    /// <summary>
    /// 批量截图的任务文件：CSV，每行 "课件 Id,版本"（可带引号）；版本不是整数的行（如表头）与空行跳过
    /// </summary>
    public static class EasiNoteCoursewareBatchCsvTaskFileHelper
    {
        public static async IAsyncEnumerable<(string CoursewareId, int CoursewareVersion)> ParseAsync(FileInfo csvFile)
        {
            // The reader stays open until enumeration finishes or the consumer disposes the
            // enumerator.
            using var reader = csvFile.OpenText();
            while (await reader.ReadLineAsync().ConfigureAwait(false) is { } line)
            {
                // Fields after the second are ignored; for example, "A12", "3",x yields (A12, 3).
                var fields = line.Split(',');
                if (fields.Length < 2)
                {
                    continue;
                }

                var coursewareId = fields[0].Trim().Trim('"');
                // Lines with an empty id are also skipped, as are versions such as 1.5 or values
                // beyond the int range.
                if (coursewareId.Length > 0
                    && int.TryParse(fields[1].Trim().Trim('"'), NumberStyles.Integer, CultureInfo.InvariantCulture, out var version))
                {
                    yield return (coursewareId, version);
                }
            }
        }
    }
}
