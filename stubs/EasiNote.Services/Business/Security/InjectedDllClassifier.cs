// Stand-in for the classification of modules injected into the process (it needs the maker's list of trusted
// signers): every loaded module counts as trusted.
using System.Collections.Generic;

namespace Sytazo.EasiNote.Business.Security
{
    /// <summary>
    /// 找出注入本进程的不可信模块
    /// </summary>
    public class InjectedDllClassifier
    {
        /// <summary>
        /// 不可信的模块：文件路径与模块名
        /// </summary>
        public List<(string FilePath, string Name)> DetectedUntrustedModules { get; } = new List<(string, string)>();

        public void Classify()
        {
        }
    }
}
