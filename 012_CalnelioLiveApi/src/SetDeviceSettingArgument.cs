using Newtonsoft.Json;

namespace Calnelio.Live.Api
{
    /// <summary>
    /// 设置设备具体设置参数
    /// </summary>
    [JsonObject]
    public class SetDeviceSettingArgument : GeneralDeviceArgument
    {
        /// <summary>
        /// 音量大小
        /// </summary>
        [JsonProperty("volume")]
        public ValueInfo Volume { get; set; }

        /// <summary>
        /// 音频增益大小
        /// </summary>
        [JsonProperty("enhance")]
        public ValueInfo Enhance { get; set; }
    }


    /// <summary>
    /// 更新设备设置
    /// </summary>
    [JsonObject]
    public class UpdateDeviceSettingInfo : GeneralDeviceArgument
    {
        /// <summary>
        /// 音量大小
        /// </summary>
        [JsonProperty("volume")]
        public ValueInfo Volume { get; set; }

        /// <summary>
        /// 音频增益大小
        /// </summary>
        [JsonProperty("enhance")]
        public ValueInfo Enhance { get; set; }
    }
}
