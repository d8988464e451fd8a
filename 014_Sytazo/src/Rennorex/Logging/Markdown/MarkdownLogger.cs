/*
 * Writes Markdown list entries to two files: every kept entry goes to the info file, and entries
 * at or below Warning in enum order also go to the error file. Write filters by Level, then
 * formats one entry with time, level name, caller, text and an optional fenced exception. It
 * appends the entry under a lock. Per-file started flags let IsWholeFileOverride replace a file's
 * old content only on its first write by this instance. I/O and access failures are swallowed so
 * they do not reach the caller.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;

namespace Rennorex.Logging.Markdown
{
    /// <summary>
    /// 以 Markdown 格式写日志文件：全部内容写入信息文件，警告、错误和致命错误同时写入错误文件。
    /// 只记录不低于 <see cref="Level"/> 的内容（跟踪内容属于 <see cref="LogLevel.Detail"/>）。
    /// </summary>
    public class MarkdownLogger : ILogger
    {
        /// <summary>
        /// Guards both files and both started flags so entries from different threads are not
        /// interleaved.
        /// </summary>
        private readonly object _locker = new object();
        private readonly FileInfo _infoFile;
        private readonly FileInfo _errorFile;
        private readonly string _newLine;
        /// <summary>
        /// Becomes true after a file's first successful write; until then, with
        /// IsWholeFileOverride, the next write to that file truncates it.
        /// </summary>
        private bool _infoFileStarted;
        private bool _errorFileStarted;

        public MarkdownLogger(FileInfo infoFile, FileInfo errorFile, string newLine = "\r\n")
        {
            _infoFile = infoFile ?? throw new ArgumentNullException(nameof(infoFile));
            _errorFile = errorFile ?? throw new ArgumentNullException(nameof(errorFile));
            // Newline used inside entries; the exception text has Environment.NewLine replaced by
            // it so a file keeps one style.
            _newLine = newLine ?? throw new ArgumentNullException(nameof(newLine));
        }

        /// <summary>
        /// 记录的下限，默认为 <see cref="LogLevel.Message"/>。
        /// </summary>
        public LogLevel Level { get; set; } = LogLevel.Message;

        /// <summary>
        /// 为 true 时，本次运行第一次写入一个文件时清空它，而不是追加到上一次运行的日志后面。
        /// </summary>
        internal bool IsWholeFileOverride { get; set; }

        public void Trace(string text, [CallerMemberName] string callerMemberName = default) =>
            Write(LogLevel.Detail, "Trace", text, null, callerMemberName);

        public void Message(string text, [CallerMemberName] string callerMemberName = default) =>
            Write(LogLevel.Message, "Message", text, null, callerMemberName);

        public void Warning(string message, [CallerMemberName] string callerMemberName = default) =>
            Write(LogLevel.Warning, "Warning", message, null, callerMemberName);

        public void Error(string message, Exception exception = default, [CallerMemberName] string callerMemberName = default) =>
            Write(LogLevel.Error, "Error", message, exception, callerMemberName);

        /// <summary>
        /// Same as the other Error overload with the arguments swapped; a null message leaves only
        /// the header line and the exception block.
        /// </summary>
        public void Error(Exception exception, string message = default, [CallerMemberName] string callerMemberName = default) =>
            Write(LogLevel.Error, "Error", message, exception, callerMemberName);

        public void Fatal(Exception exception, string message, [CallerMemberName] string callerMemberName = default) =>
            Write(LogLevel.Fatal, "Fatal", message, exception, callerMemberName);

        private void Write(LogLevel level, string levelName, string text, Exception exception, string callerMemberName)
        {
            // None disables logging; otherwise an entry passes when its level is not greater than
            // Level, so more severe levels must have smaller values.
            if (Level == LogLevel.None || level > Level)
            {
                return;
            }

            var builder = new StringBuilder();
            // TrimEnd drops the space left by empty or null text, so a bare Trace from Load yields
            // "- time [Trace] `Load`" with no trailing blank.
            builder.Append($"- {DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{levelName}] `{callerMemberName}` {text}".TrimEnd()).Append(_newLine);
            if (exception != null)
            {
                // The exception goes in a fenced block surrounded by blank lines so its stack
                // trace appears verbatim under the list item.
                builder.Append(_newLine).Append("```").Append(_newLine)
                    .Append(exception.ToString().Replace(Environment.NewLine, _newLine)).Append(_newLine)
                    .Append("```").Append(_newLine).Append(_newLine);
            }

            var entry = builder.ToString();
            lock (_locker)
            {
                Append(_infoFile, entry, ref _infoFileStarted);
                // The same entry text goes to both files, which gives the error file a filtered
                // copy of the severe entries.
                if (level <= LogLevel.Warning)
                {
                    Append(_errorFile, entry, ref _errorFileStarted);
                }
            }
        }

        private void Append(FileInfo file, string entry, ref bool started)
        {
            try
            {
                // The folder is created on every write, so a log folder deleted while the program
                // runs is recreated.
                Directory.CreateDirectory(file.DirectoryName!);
                if (IsWholeFileOverride && !started)
                {
                    File.WriteAllText(file.FullName, entry, Encoding.UTF8);
                }
                else
                {
                    File.AppendAllText(file.FullName, entry, Encoding.UTF8);
                }

                // Reached only on success, so a failed first write leaves the flag false and a
                // later write may still truncate the file.
                started = true;
            }
            catch (IOException)
            {
                // A log that cannot be written must not stop the caller.
            }
            catch (UnauthorizedAccessException)
            {
            }
        }
    }
}
