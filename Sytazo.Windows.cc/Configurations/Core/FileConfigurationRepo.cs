/*
 * Mirrors the in-memory repository to a UTF-8 text file. The constructor loads the file. After
 * that, every SetValue rewrites the whole file inside the lock through OnChanged, and SaveAsync
 * does the same with retries. Load parses into a fresh dictionary and swaps it in under the lock,
 * so a reader never sees a half-read file. Writing produces only flat "key = value" lines: section
 * headers become dotted keys, and comments and blank lines in a hand-written file are not kept.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace Sytazo.Configurations.Core
{
    /// <summary>
    /// 存在文件中的配置仓库。文件是 UTF-8 文本，每行 "键 = 值"；"[节]" 行让其后的键带上 "节." 前缀，"[]" 取消前缀；
    /// 以 # 或 ; 开头的行是注释。值中的换行写作 \n，反斜杠写作 \\。每次修改都立即写回文件
    /// </summary>
    public class FileConfigurationRepo : ConfigurationRepo
    {
        public FileConfigurationRepo(string filePath)
        {
            FilePath = filePath ?? throw new ArgumentNullException(nameof(filePath));
            // A missing file gives an empty repository; read errors on an existing file propagate
            // from the constructor.
            Load();
        }

        public string FilePath { get; }

        /// <summary>
        /// 重新读取文件，取得其它程序对文件的修改
        /// </summary>
        public Task ReloadExternalChangesAsync() => Task.Run(Load);

        protected override void OnChanged()
        {
            var builder = new StringBuilder();
            foreach (var pair in Values)
            {
                // Keys are written as they are, so to read back the same a key must not contain
                // '=' or a line break, or start with '#', ';' or '['; values are escaped. Lines
                // follow the dictionary's enumeration order.
                builder.Append(pair.Key).Append(" = ").Append(Escape(pair.Value)).Append('\n');
            }

            // GetFullPath resolves a relative path against the current directory; CreateDirectory
            // does nothing when the folder already exists.
            var directory = Path.GetDirectoryName(Path.GetFullPath(FilePath));
            if (directory != null) Directory.CreateDirectory(directory);
            // UTF8Encoding(false) writes no byte order mark. Load reads with UTF-8, and a mark
            // written by another editor is skipped.
            File.WriteAllText(FilePath, builder.ToString(), new UTF8Encoding(false));
        }

        /// <summary>
        /// 把当前的值写入文件；文件被占用时最多尝试 <paramref name="tryCount"/> 次
        /// </summary>
        public async Task SaveAsync(int tryCount)
        {
            // With tryCount 3, an IOException on either of the first two tries causes a 100 ms
            // wait, and a third failure propagates. With tryCount 1 or less, the first IOException
            // propagates. Other exceptions propagate at once.
            for (var i = 1; ; i++)
            {
                try
                {
                    lock (Locker) OnChanged();
                    return;
                }
                catch (IOException) when (i < tryCount)
                {
                    await Task.Delay(100).ConfigureAwait(false);
                }
            }
        }

        private void Load()
        {
            var values = new Dictionary<string, string>(StringComparer.Ordinal);
            if (File.Exists(FilePath))
            {
                var prefix = string.Empty;
                foreach (var rawLine in File.ReadAllLines(FilePath, Encoding.UTF8))
                {
                    var line = rawLine.Trim();
                    // Only whole lines are comments: "a = b # c" keeps "b # c" as the value.
                    if (line.Length == 0 || line[0] == '#' || line[0] == ';') continue;
                    // "[Pen]" sets the prefix "Pen.", while "[]" or "[ ]" trims to empty and
                    // clears it. A lone "[" fails the closing test and is skipped below for lack
                    // of '='.
                    if (line[0] == '[' && line[^1] == ']')
                    {
                        var section = line.Substring(1, line.Length - 2).Trim();
                        prefix = section.Length == 0 ? string.Empty : section + ".";
                        continue;
                    }

                    var index = line.IndexOf('=');
                    // Skips lines without '=' and lines that begin with it, which would give an
                    // empty key.
                    if (index <= 0) continue;
                    // Splits at the first '=', so "a = x=y" stores "x=y" under "a". Trim drops the
                    // spaces around the value, so leading or trailing spaces in a value are lost.
                    // A key repeated later in the file overwrites the earlier one.
                    values[prefix + line.Substring(0, index).Trim()] = Unescape(line.Substring(index + 1).Trim());
                }
            }

            // The swap drops any value held only in memory. Load does not call OnChanged, so
            // reloading never rewrites the file.
            lock (Locker)
            {
                Values.Clear();
                foreach (var pair in values) Values[pair.Key] = pair.Value;
            }
        }

        /// <summary>
        /// Backslashes are doubled first, so the backslash added for each CR or LF is not itself
        /// doubled; Unescape reverses this.
        /// </summary>
        private static string Escape(string value) => value.Replace("\\", "\\\\").Replace("\r", "\\r").Replace("\n", "\\n");

        private static string Unescape(string value)
        {
            var builder = new StringBuilder(value.Length);
            for (var i = 0; i < value.Length; i++)
            {
                // A backslash at the very end has no following character and is kept as it is.
                if (value[i] == '\\' && i + 1 < value.Length)
                {
                    var next = value[++i];
                    // n and r map back to LF and CR. Any other escaped character stands for
                    // itself, so a doubled backslash gives one backslash and a backslash followed
                    // by t gives "t".
                    builder.Append(next switch { 'n' => '\n', 'r' => '\r', _ => next });
                }
                else
                {
                    builder.Append(value[i]);
                }
            }

            return builder.ToString();
        }
    }
}
