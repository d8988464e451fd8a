using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Sytazo.EasiNote.Hardware;

/// <summary>
/// 设备信息
/// </summary>
[JsonObject]
public class GeneralDeviceInfo
{
    /// <summary>
    /// 设备 Id
    /// </summary>
    [JsonProperty("id")]
    public string? Id { get; set; }

    /// <summary>
    /// 设备的其余字段（名称等），读入后原样写出，转交给网页
    /// </summary>
    [JsonExtensionData]
    public IDictionary<string, JToken>? OtherFields { get; set; }
}
