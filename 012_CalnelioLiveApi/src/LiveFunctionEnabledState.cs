using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播间功能的开关状态
/// </summary>
[JsonObject]
public class LiveFunctionEnabledState
{
    /// <summary>
    /// 功能名称
    /// </summary>
    [JsonProperty("functionName")]
    public string FunctionName { get; set; }

    /// <summary>
    /// 是否开启
    /// </summary>
    [JsonProperty("isEnabled")]
    public bool IsEnabled { get; set; }

    /// <summary>
    /// 额外传递的数据
    /// </summary>
    [JsonProperty("data")]
    public object Data { get; set; }
}
