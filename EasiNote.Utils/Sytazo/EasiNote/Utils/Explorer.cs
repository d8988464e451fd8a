using System.Diagnostics;

namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 用系统的默认程序打开
    /// </summary>
    public static class Explorer
    {
        /// <summary>
        /// 用默认浏览器打开 <paramref name="url"/>
        /// </summary>
        public static void OpenLink(string url)
        {
            Process.Start(new ProcessStartInfo(url) { UseShellExecute = true })?.Dispose();
        }
    }
}
