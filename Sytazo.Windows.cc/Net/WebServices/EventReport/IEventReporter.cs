using System.Collections.Generic;

namespace Sytazo.Net.WebServices.EventReport
{
    /// <summary>
    /// 上报统计事件
    /// </summary>
    public interface IEventReporter
    {
        /// <summary>
        /// 上报一个事件及其属性
        /// </summary>
        void ReportEvent(string eventKey, IDictionary<string, object> properties);

        /// <summary>
        /// 上报一个不带属性的事件
        /// </summary>
        void ReportEvent(string eventKey) => ReportEvent(eventKey, new Dictionary<string, object>());
    }
}
