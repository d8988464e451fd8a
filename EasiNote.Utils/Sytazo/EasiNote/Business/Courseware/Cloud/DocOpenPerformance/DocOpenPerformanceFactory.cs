using System.Threading.Tasks;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.Courseware.Cloud.DocOpenPerformance
{
    /// <summary>
    /// 课件打开性能的记录
    /// </summary>
    public static class DocOpenPerformanceFactory
    {
        /// <summary>
        /// 开始记录；不等待
        /// </summary>
        public static Task InitAsync() => Task.Run(() => Log.Info("[DocOpenPerformance] Recording of courseware opening starts."));
    }
}
