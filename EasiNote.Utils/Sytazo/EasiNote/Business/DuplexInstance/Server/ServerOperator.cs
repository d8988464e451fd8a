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
        /// 没有以 <paramref name="subMode"/> 运行的授课 Shell 时启动一个
        /// </summary>
        public static Task ActiveOrNewDisplay(string subMode = "") => Task.Run(() =>
        {
            if (ClientCreator.GetRunningClients(AppMode.Display).All(c => c.SubMode != subMode))
            {
                ClientCreator.StartShell(AppMode.Display, subMode, false, null);
            }
        });

        /// <summary>
        /// 以桌面子模式启动授课 Shell（不创建白板，最小化到桌面工具）
        /// </summary>
        public static Task ShowDisplayDesktopGently(Options options) => ActiveOrNewDisplay("Desktop");
    }
}
