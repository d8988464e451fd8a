/*
 * Holds one event reporter, null until BuildEventReporter runs; each later call replaces it.
 */
using Sytazo.Net.WebServices.EventReport;

namespace Sytazo.EasiNote.Account.Utils.DataCollection
{
    /// <summary>
    /// 账号模块的数据上报
    /// </summary>
    public static class DataCollectionFactory
    {
        /// <summary>
        /// 账号模块上报事件所用的上报者；启动时由埋点收集建立
        /// </summary>
        public static IEventReporter? EventReporter { get; private set; }

        public static void BuildEventReporter(IEventReporter reporter) => EventReporter = reporter;
    }
}
