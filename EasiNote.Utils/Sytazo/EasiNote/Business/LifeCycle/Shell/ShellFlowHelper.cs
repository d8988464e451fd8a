using System.Threading.Tasks;
using System.Windows;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.LifeCycle.Shell
{
    /// <summary>
    /// Shell 进程的整体流程
    /// </summary>
    public static class ShellFlowHelper
    {
        /// <summary>
        /// 没有打开任何课件的 Shell 退出，记录退出的原因
        /// </summary>
        public static Task ExitWithHandlerEmptyShell(string reason)
        {
            Log.Info($"[ShellFlowHelper] {reason}");
            return Application.Current.Dispatcher.InvokeAsync(() => Application.Current.Shutdown()).Task;
        }
    }
}
