using System.Collections.Generic;
using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 音频设备测试结果
/// </summary>
[JsonObject]
public class AudioDevicePeaksInfo
{
    /// <summary>
    /// 音频振幅
    /// </summary>
    [JsonProperty("peaks")]
    public List<float> Peaks { get; set; }

    /// <summary>
    /// 音频采集间隔(单位:ms)
    /// </summary>
    [JsonProperty("interval")]
    public double Interval { get; set; }
}
