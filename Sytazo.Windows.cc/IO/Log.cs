using System;
using System.IO;

namespace Sytazo.IO
{
    /// <summary>
    /// 日志：每条一行，追加到 <see cref="LogFile"/>
    /// </summary>
    public static class Log
    {
        private static readonly object Locker = new object();

        /// <summary>
        /// 日志文件所在的文件夹，默认为本地应用数据目录的 Sytazo/Logs；程序启动时可改到它自己的数据文件夹
        /// </summary>
        public static string Folder { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Sytazo", "Logs");

        /// <summary>
        /// 当天的日志文件，位于 <see cref="Folder"/> 下
        /// </summary>
        public static string LogFile => Path.Combine(Folder, $"{DateTime.Now:yyyy-MM-dd}.log");

        /// <summary>
        /// 日志文件夹（<see cref="LogFile"/> 所在），插件的日志也写在这里
        /// </summary>
        public static string LogFolder => Path.GetDirectoryName(LogFile)!;

        public static void Info(string message) => Write("INFO", message, null);

        public static void Info(string message, Exception exception) => Write("INFO", message, exception);

        public static void Warn(string message, Exception exception) => Write("WARN", message, exception);

        public static void Warn(string message) => Write("WARN", message, null);

        public static void Warn(Exception exception) => Write("WARN", exception.Message, exception);

        public static void Error(string message) => Write("ERROR", message, null);

        public static void Error(string message, Exception exception) => Write("ERROR", message, exception);

        public static void Error(Exception exception) => Write("ERROR", exception.Message, exception);

        private static void Write(string level, string message, Exception? exception)
        {
            var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{level}] {message}";
            if (exception != null) line += Environment.NewLine + exception;
            lock (Locker)
            {
                try
                {
                    var file = LogFile;
                    Directory.CreateDirectory(Path.GetDirectoryName(file)!);
                    File.AppendAllText(file, line + Environment.NewLine);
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
}
