using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 初始化引擎参数
/// </summary>
[JsonObject]
public class InitEngineArgument
{
    /// <summary>
    /// 直播用户类型
    /// </summary>
    [JsonProperty("liveType")]
    public string LiveType { get; set; }

    #region 声网

    /// <summary>
    /// 声网Id
    /// </summary>
    [JsonProperty("appId")]
    public long AppId { get; set; }

    /// <summary>
    /// 声网秘钥
    /// </summary>
    [JsonProperty("appSign")]
    public string AppSign { get; set; }

    /// <summary>
    /// 是否是测试环境
    /// </summary>
    [JsonProperty("isTestEnv")]
    public bool IsTestEnvironment { get; set; }

    #endregion

    /// <summary>
    /// 窗口句柄
    /// </summary>
    [JsonProperty("hWnd")]
    public long HWnd { get; set; }
}
