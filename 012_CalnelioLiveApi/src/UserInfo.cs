using Newtonsoft.Json;

namespace Calnelio.Live.Api
{
    /// <summary>
    /// 位置信息
    /// </summary>
    [JsonObject]
    public class Location
    {
        /// <summary>
        /// 横坐标
        /// </summary>
        [JsonProperty("x")]
        public double X { get; set; }

        /// <summary>
        /// 纵坐标
        /// </summary>
        [JsonProperty("y")]
        public double Y { get; set; }
    }

    /// <summary>
    /// 用户信息
    /// </summary>
    [JsonObject]
    public class UserInfo
    {
        /// <summary>
        /// 用户ID
        /// </summary>
        [JsonProperty("uid")]
        public string Uid { get; set; }
    }

    /// <summary>
    /// 值信息
    /// </summary>
    [JsonObject]
    public class ValueInfo
    {
        /// <summary>
        /// 值
        /// </summary>
        [JsonProperty("value")]
        public float Value { get; set; }
    }

    /// <summary>
    /// Base64
    /// </summary>
    [JsonObject]
    public class Base64
    {
        /// <summary>
        /// value
        /// </summary>
        [JsonProperty("base64")]
        public string Value { get; set; }
    }
}
