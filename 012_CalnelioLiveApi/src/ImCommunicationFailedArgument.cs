using Newtonsoft.Json;

namespace Calnelio.Live.Api
{
    /// <summary>
    /// IM通讯失败参数信息
    /// </summary>
    [JsonObject]
    public class ImCommunicationFailedArgument
    {
        /// <summary>
        /// 事件Id
        /// </summary>
        [JsonProperty("eventId")]
        public string EventId { get; set; }
    }
}
