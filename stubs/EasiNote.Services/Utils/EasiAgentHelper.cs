// Stand-in for the EasiAgent helper process (a background agent program shipped beside EasiNote), which is not in
// the repository: nothing is started.
using Sytazo.IO;

namespace Sytazo.EasiNote.Utils
{
    public static class EasiAgentHelper
    {
        /// <summary>
        /// 启动后台代理程序：它不在此，不启动
        /// </summary>
        public static void StartEasiAgent() => Log.Info("[EasiAgent] The agent program is not available here.");
    }
}
