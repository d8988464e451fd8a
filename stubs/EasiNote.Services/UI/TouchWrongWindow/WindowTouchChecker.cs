// Stand-in for the touch check of the Windows touch stack (an OS service): touch is always found working, so the
// wrong-touch dialog is never needed.
using System.Windows;
using Sytazo.IO;

namespace Sytazo.EasiNote.UI.TouchWrongWindow
{
    /// <summary>
    /// 检查 Windows 的触摸是否正常
    /// </summary>
    public static class WindowTouchChecker
    {
        /// <summary>
        /// 检查一次（每次启动只检查一次）；不正常时 <paramref name="error"/> 说明原因
        /// </summary>
        public static bool CheckTouchOnlyOnce(out string? error)
        {
            error = null;
            return true;
        }

        /// <summary>
        /// 提示用户触摸不正常
        /// </summary>
        public static void ShowWrongDialog(Window? owner)
        {
        }

        public static void ReportTouchWrongLog(string? error) => Log.Warn($"[Touch] {error}");
    }
}
