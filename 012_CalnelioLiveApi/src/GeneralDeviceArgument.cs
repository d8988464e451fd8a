using Newtonsoft.Json;

namespace Calnelio.Live.Api
{
    /// <summary>
    /// 设备通用参数
    /// </summary>
    [JsonObject]
    public class GeneralDeviceArgument
    {
        /// <summary>
        /// 设备类型
        /// </summary>
        [JsonProperty("deviceType")]
        public string DeviceType { get; set; }

        /// <summary>
        /// 设备id
        /// </summary>
        [JsonProperty("id")]
        public string Id { get; set; }
    }

    /// <summary>
    /// 获取设备列表参数
    /// </summary>
    [JsonObject]
    public class GetDeviceListArgument
    {
        /// <summary>
        /// 设备类型
        /// </summary>
        [JsonProperty("deviceType")]
        public string DeviceType { get; set; }
    }
}
