using System.IO;
using System.Linq;

namespace Sytazo.EasiNote.Utils
{
    public static class FileNameHelper
    {
        /// <summary>
        /// 把文件名中不允许的字符（包括路径分隔符）替换为 <paramref name="replacement"/>，如 "1.0/2" → "1.0-2"
        /// </summary>
        public static string ReplaceInvalidFileSystemChars(this string name, char replacement)
        {
            // The explicit characters keep the result the same where the system's invalid set is
            // smaller. Example with '_': "a:b*c" → "a_b_c".
            var invalidChars = Path.GetInvalidFileNameChars().Concat(new[] { '/', '\\', ':', '*', '?', '"', '<', '>', '|' }).ToHashSet();
            return new string(name.Select(c => invalidChars.Contains(c) ? replacement : c).ToArray());
        }
    }
}
