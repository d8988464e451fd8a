using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 布局容器的大小,宽高
/// </summary>
[JsonObject]
public class Rect
{
    /// <summary>
    /// x轴
    /// </summary>
    [JsonProperty("x")]
    public double X { get; set; }

    /// <summary>
    /// y轴
    /// </summary>
    [JsonProperty("y")]
    public double Y { get; set; }

    /// <summary>
    /// 高
    /// </summary>
    [JsonProperty("height")]
    public double Height { get; set; }

    /// <summary>
    /// 宽
    /// </summary>
    [JsonProperty("width")]
    public double Width { get; set; }
}
