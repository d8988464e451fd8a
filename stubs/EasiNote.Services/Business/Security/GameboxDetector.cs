// Stand-in for the detection of game overlays injected into the process (it needs the list of known overlay
// modules, which is not in the repository): none is found.
using System.Collections.Generic;
using System.IO;

namespace Sytazo.EasiNote.Business.Security
{
    /// <summary>
    /// 检测注入本进程的游戏盒子模块
    /// </summary>
    public static class GameboxDetector
    {
        /// <summary>
        /// 检测到的模块：模块名 → 文件
        /// </summary>
        public static IReadOnlyDictionary<string, FileInfo> Detect() => new Dictionary<string, FileInfo>();
    }
}
