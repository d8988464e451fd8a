using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播间硬件状态信息
/// </summary>
[JsonObject]
public class LiveDeviceInfo
{
    /// <summary>
    /// 音频设备ID
    /// </summary>
    [JsonProperty("microphoneId")]
    public string MicrophoneId { get; set; }

    /// <summary>
    /// 视频设备ID
    /// </summary>
    [JsonProperty("cameraId")]
    public string CameraId { get; set; }

    /// <summary>
    /// 扬声器设备ID
    /// </summary>
    [JsonProperty("loudspeakerId")]
    public string LoudspeakerId { get; set; }
}
