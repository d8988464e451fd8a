using Newtonsoft.Json;

namespace Sytazo.EasiNote.Cloud;

/// <summary>
/// 查询客户端模块可用性的参数
/// </summary>
[JsonObject]
public class GetClientModulesUsabilityArgument
{
    /// <summary>
    /// 要查询的模块名
    /// </summary>
    [JsonProperty("moduleNames")]
    public List<string>? ModuleNames { get; set; }
}

/// <summary>
/// 客户端模块可用性
/// </summary>
[JsonObject]
public class ClientModulesUsabilityData
{
    /// <summary>
    /// 每个模块名是否可用
    /// </summary>
    [JsonProperty("moduleUsages")]
    public IDictionary<string, bool>? ModuleUsages { get; set; }

    /// <summary>
    /// 标记
    /// </summary>
    [JsonProperty("tag")]
    public string? Tag { get; set; }
}
