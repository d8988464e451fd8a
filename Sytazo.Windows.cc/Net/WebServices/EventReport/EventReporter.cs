using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Sytazo.Net.Http;

namespace Sytazo.Net.WebServices.EventReport
{
    /// <summary>
    /// 把统计事件连同公共属性立即发送到事件上报服务，不等待结果；
    /// 服务地址可由 <see cref="WebServiceSettings.Host"/> 指向别处
    /// </summary>
    public class EventReporter : IEventReporter
    {
        private readonly string _appKey;
        private readonly IEventCommonPropertiesProvider _provider;
        private readonly WebService _webService = new WebService(new WebServiceSettings());

        /// <param name="appKey">应用在事件上报服务中的键</param>
        /// <param name="provider">公共属性的提供器</param>
        public EventReporter(string appKey, IEventCommonPropertiesProvider provider)
        {
            _appKey = appKey;
            _provider = provider;
        }

        /// <summary>
        /// 上报一个事件；同名属性以参数中的为准
        /// </summary>
        public void ReportEvent(string eventKey, IDictionary<string, object> properties)
        {
            var all = new Dictionary<string, object>(_provider.FilterCommonProperties(_provider.BuildCommonProperties()));
            foreach (var pair in properties)
            {
                all[pair.Key] = pair.Value;
            }

            _ = _webService.PostAsync<JsonResponse>(new EventReportRequest(_appKey, eventKey, all));
        }

        /// <summary>
        /// 立即上报一个只带公共属性的事件
        /// </summary>
        public void ReportEventImmediately(string eventKey) => ReportEvent(eventKey, new Dictionary<string, object>());

        [Request("http://statistic.example/stat-service/api/v1/events")]
        [DataContract]
        private sealed class EventReportRequest : JsonRequest
        {
            public EventReportRequest(string appKey, string eventKey, IDictionary<string, object> properties)
            {
                AppKey = appKey;
                Event = eventKey;
                Properties = properties;
            }

            [DataMember(Name = "appKey")]
            public string AppKey { get; }

            [DataMember(Name = "event")]
            public string Event { get; }

            [DataMember(Name = "properties")]
            public IDictionary<string, object> Properties { get; }

            [DataMember(Name = "time")]
            public long Time { get; } = DateTimeOffset.Now.ToUnixTimeMilliseconds();
        }
    }
}
