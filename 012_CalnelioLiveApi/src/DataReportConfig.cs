using Newtonsoft.Json;

namespace Calnelio.Live.Api
{
    /// <summary>
    /// 数据收集配置
    /// </summary>
    [JsonObject]
    public class DataReportConfig
    {
        /// <summary>
        /// 时间间隔(单位:ms)
        /// </summary>
        [JsonProperty("interval")]
        public double Interval { get; set; }
    }
}
