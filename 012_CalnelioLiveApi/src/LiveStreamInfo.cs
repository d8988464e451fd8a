using System.Collections.Generic;
using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 推拉流状态
/// </summary>
[JsonObject]
public class LiveStreamConfig
{
    /// <summary>
    /// 码率
    /// </summary>
    [JsonProperty("bitRate")]
    public List<BitRate> BitRate { get; set; }

    /// <summary>
    /// 帧率
    /// </summary>
    [JsonProperty("fps")]
    public int Fps { get; set; }
}

/// <summary>
/// 分辨率对应的码率
/// </summary>
[JsonObject]
public class BitRate
{
    /// <summary>
    /// 像素(根据宽度判断)
    /// </summary>
    [JsonProperty("pixels")]
    public int Pixels { get; set; }

    /// <summary>
    /// 码率
    /// </summary>
    [JsonProperty("bitrate")]
    public int Bitrate { get; set; }
}
