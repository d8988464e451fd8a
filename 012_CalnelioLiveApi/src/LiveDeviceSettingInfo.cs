using Newtonsoft.Json;

namespace Calnelio.Live.Api
{
    /// <summary>
    /// 直播间设备具体设置信息
    /// </summary>
    [JsonObject]
    public class LiveDeviceSettingInfo
    {
        /// <summary>
        /// 设备音量
        /// </summary>
        [JsonProperty("volume")]
        public double Volume { get; set; }

        /// <summary>
        /// 是否支持音频增强
        /// </summary>
        [JsonProperty("enhanceSupported")]
        public bool EnhanceSupported { get; set; }

        /// <summary>
        /// 音频增强设置范围
        /// </summary>
        [JsonProperty("enhanceInfo")]
        public EnhanceSettingInfo EnhanceInfo { get; set; }
    }

    /// <summary>
    /// 音频增强设置范围
    /// </summary>
    [JsonObject]
    public class EnhanceSettingInfo
    {
        /// <summary>
        /// 最大值
        /// </summary>
        [JsonProperty("max")]
        public double Max { get; set; }

        /// <summary>
        /// 最小值
        /// </summary>
        [JsonProperty("min")]
        public double Min { get; set; }

        /// <summary>
        /// 音频增强步长
        /// </summary>
        [JsonProperty("step")]
        public double Step { get; set; }

        /// <summary>
        /// 当前值
        /// </summary>
        [JsonProperty("current")]
        public double Current { get; set; }
    }
}
