using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 切换分辨率
/// </summary>
[JsonObject]
public class LiveResolutionConfig
{
    /// <summary>
    /// 用户id
    /// </summary>
    [JsonProperty("uid")]
    public string Uid { get; set; }

    /// <summary>
    /// 是否锁定分辨率(如果锁定则设置的值不生效)
    /// </summary>
    [JsonProperty("isLock")]
    public bool IsLock { get; set; }

    /// <summary>
    /// 分辨率对应的宽高
    /// </summary>
    [JsonProperty("resolution")]
    public Resolution Resolution { get; set; }
}

/// <summary>
/// 分辨率
/// </summary>
[JsonObject]
public class Resolution
{
    /// <summary>
    /// 宽度
    /// </summary>
    [JsonProperty("width")]
    public int Width { get; set; }

    /// <summary>
    /// 高度
    /// </summary>
    [JsonProperty("height")]
    public int Height { get; set; }
}
