using Newtonsoft.Json;

namespace EasiNote.DocumentConversion;

/// <summary>
/// 网页请求转换文档的参数
/// </summary>
public class ConvertDocumentRequestArgument
{
}

/// <summary>
/// 提交文档转换的结果
/// </summary>
public class ConvertDocumentResponseData
{
}

/// <summary>
/// 文档转换的进度
/// </summary>
public class ConversionProgressData
{
}

/// <summary>
/// 网页查询转换进度的参数
/// </summary>
[JsonObject]
public class ConvertProgressRequestArgument
{
    /// <summary>
    /// 转换 Id
    /// </summary>
    [JsonProperty("convertId")]
    public string ConvertId { get; set; } = string.Empty;
}

/// <summary>
/// 文档转换服务的配置
/// </summary>
public class ConversionServiceConfig
{
    /// <summary>服务地址</summary>
    public string? Host { get; set; }

    /// <summary>当前用户的令牌</summary>
    public string? UserToken { get; set; }

    /// <summary>客户端版本</summary>
    public string? WebAppVersion { get; set; }

    /// <summary>应用代码</summary>
    public string? WebAppCode { get; set; }

    /// <summary>应用品牌</summary>
    public string? WebAppBrand { get; set; }
}

/// <summary>
/// 转换状态改变的事件参数
/// </summary>
public class ConversionStateChangedEventArgs : EventArgs
{
    /// <summary>构造转换状态改变的事件参数</summary>
    public ConversionStateChangedEventArgs(ConversionProgressData progressData)
    {
        ProgressData = progressData;
    }

    /// <summary>
    /// 最新的转换进度
    /// </summary>
    public ConversionProgressData ProgressData { get; }
}
