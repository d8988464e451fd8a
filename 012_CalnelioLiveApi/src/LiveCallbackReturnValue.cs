using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播回调结果
/// </summary>
[JsonObject]
public class LiveCallbackReturnValue
{
    /// <summary>
    /// 业务错误码
    /// </summary>
    [JsonProperty("businessCode")]
    public int BusinessCode { get; set; }
    /// <summary>
    /// 是否成功
    /// </summary>
    [JsonProperty("isSuccessful")]
    public bool IsSuccessful { get; set; }
    /// <summary>
    /// 错误码
    /// </summary>
    [JsonProperty("errorCode")]
    public int ErrorCode { get; set; }
    /// <summary>
    /// 错误信息
    /// </summary>
    [JsonProperty("message")]
    public string Message { get; set; }
    /// <summary>
    /// 额外数据
    /// </summary>
    [JsonProperty("data")]
    public object Data { get; set; }
}
