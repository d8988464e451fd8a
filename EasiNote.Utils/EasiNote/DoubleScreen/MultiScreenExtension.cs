/*
 * Holds a process-wide double-screen flag. It is false until UpdateDoubleScreenMode runs, and
 * after that it reflects whether that call counted more than one monitor. Each call logs the
 * result.
 */
using Sytazo.IO;

namespace EasiNote.DoubleScreen
{
    /// <summary>
    /// 双屏（两台显示器）模式
    /// </summary>
    public static class MultiScreenExtension
    {
        /// <summary>
        /// 是否连接了两台及以上的显示器
        /// </summary>
        public static bool IsDoubleScreenMode { get; private set; }

        /// <summary>
        /// 按当前连接的显示器更新双屏模式
        /// </summary>
        public static void UpdateDoubleScreenMode()
        {
            IsDoubleScreenMode = Sytazo.Windows.Monitor.Devices.Count > 1;
            Log.Info($"[MultiScreenExtension] IsDoubleScreenMode: {IsDoubleScreenMode}");
        }
    }
}
