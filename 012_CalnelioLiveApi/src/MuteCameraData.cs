using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 禁用摄像头数据
/// </summary>
[JsonObject]
public class MuteCameraData
{
    /// <summary>
    /// 句柄
    /// </summary>
    [JsonProperty("handle")]
    public long Handle { get; set; }
}
