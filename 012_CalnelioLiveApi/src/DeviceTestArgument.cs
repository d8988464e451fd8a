using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 设备测试参数
/// </summary>
[JsonObject]
public class DeviceTestArgument
{
    /// <summary>
    /// 设备id
    /// </summary>
    [JsonProperty("id")]
    public string Id { get; set; }

    /// <summary>
    /// 喇叭测试是播放的音频路径
    /// </summary>
    [JsonProperty("testMediaPath")]
    public string TestMediaPath { get; set; }

    /// <summary>
    /// 数据获取的时间间隔
    /// </summary>
    [JsonProperty("interval")]
    public int Interval { get; set; } = 5;
}
