using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Business.DuplexInstance.Server
{
    /// <summary>
    /// Cloud 对授课 Shell 的操作
    /// </summary>
    public static class ServerOperator
    {
        /// <summary>
        /// 以 <paramref name="subMode"/> 运行的授课 Shell（或为授课预先启动的控制面板 Shell，它启动后进入授课）；
        /// 没有时带 <paramref name="extraArgs"/> 启动一个。返回这个 Shell 的进程
        /// </summary>
        public static Task<Process?> ActiveOrNewDisplay(string subMode = "", params string[] extraArgs) => Task.Run(() =>
            ClientCreator.GetRunningClients(AppMode.Display).Concat(ClientCreator.GetRunningClients(AppMode.ControlPanel))
                .FirstOrDefault(c => c.SubMode == subMode).Process
            ?? ClientCreator.StartShell(AppMode.Display, subMode, false, null, extraArgs));

        /// <summary>
        /// 以桌面子模式启动授课 Shell（不创建白板，最小化到桌面工具）
        /// </summary>
        public static Task ShowDisplayDesktopGently(Options options) => ActiveOrNewDisplay("Desktop");
    }
}
