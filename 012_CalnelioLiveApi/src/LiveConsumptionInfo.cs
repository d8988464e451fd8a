using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播消耗的硬件信息
/// </summary>
[JsonObject]
public class LiveConsumptionInfo
{
    /// <summary>
    /// cpu消耗
    /// </summary>
    [JsonProperty("cpu")]
    public float Cpu { get; set; }

    /// <summary>
    /// 内存消耗(Byte)
    /// </summary>
    [JsonProperty("ram")]
    public float Ram { get; set; }
}
