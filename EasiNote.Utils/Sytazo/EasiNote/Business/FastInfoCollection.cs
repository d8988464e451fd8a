/*
 * Sends analytics events straight to an EventReporter built from the current edition's key and a
 * provider that adds the app version and device type. Every report method passes straight through
 * to that reporter, CacheData does nothing, and feedback is only logged.
 */
using System;
using System.Collections.Generic;
using Sytazo.EasiNote.Customs;
using Sytazo.IO;
using Sytazo.Net.WebServices.EventReport;

namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 埋点收集：每个事件立即发给统计服务（<see cref="EventReporter"/>），带上程序版本与设备类型
    /// </summary>
    public sealed class FastInfoCollection : IInfoCollection, IEventReporter
    {
        /// <summary>
        /// This initializer runs during construction, so CustomEdition.Current is read when the
        /// instance is created, not on first report.
        /// </summary>
        private readonly EventReporter _reporter = new EventReporter(CustomEdition.Current.Info.FridayKey, new CommonPropertiesProvider());

        public void CacheData()
        {
        }

        /// <summary>
        /// An empty dictionary is passed rather than null, so the reporter always receives a
        /// properties object.
        /// </summary>
        public void ReportEvent(string eventKey) => _reporter.ReportEvent(eventKey, new Dictionary<string, object>());

        public void ReportEvent(string eventKey, IDictionary<string, object> properties) => _reporter.ReportEvent(eventKey, properties);

        public void ReportEventImmediately(string eventName) => _reporter.ReportEventImmediately(eventName);

        /// <summary>
        /// 反馈服务不在此程序中：记录后以失败回调
        /// </summary>
        public void FeedBack(string contact, string content, IEnumerable<string> imagePaths, Action<bool> callback)
        {
            Log.Info($"[Feedback] {content}");
            // The callback runs synchronously, and on every call it receives false.
            callback(false);
        }

        private sealed class CommonPropertiesProvider : IEventCommonPropertiesProvider
        {
            /// <summary>
            /// Builds a new dictionary each time it is called, with device type "IWB" or "PC"
            /// depending on HardwareRecognizer.
            /// </summary>
            public IDictionary<string, object> BuildCommonProperties() => new Dictionary<string, object>
            {
                ["$app_version"] = EN.Info.Version,
                ["$device_type"] = Utils.HardwareRecognizer.IsIwb ? "IWB" : "PC",
            };

            /// <summary>
            /// No filtering is done: the common properties are returned unchanged.
            /// </summary>
            public IDictionary<string, object> FilterCommonProperties(IDictionary<string, object> commonProperties) => commonProperties;
        }
    }
}
