using System.Diagnostics;
using System.IO;

namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 进程相关的辅助方法
    /// </summary>
    public static class ProcessHelper
    {
        public static int GetCurrentProcessId() => Environment.ProcessId;

        /// <summary>
        /// 以程序所在目录为工作目录启动程序
        /// </summary>
        public static Process? Start(string fileName, string arguments = "", bool noWindow = false)
        {
            // UseShellExecute is false, so fileName must be an executable. A relative fileName
            // resolves against the current directory. Returns null when no process is started.
            return Process.Start(new ProcessStartInfo(fileName, arguments)
            {
                UseShellExecute = false,
                CreateNoWindow = noWindow,
                WorkingDirectory = Path.GetDirectoryName(Path.GetFullPath(fileName)) ?? string.Empty,
            });
        }
    }
}
