using Newtonsoft.Json;

namespace Calnelio.Live.Api;

/// <summary>
/// 直播环境安装状态
/// </summary>
[JsonObject]
public class EnvironmentDeployedStatusData
{
    /// <summary>
    /// 是否已经安装环境
    /// </summary>
    [JsonProperty("isEnvironmentDeployed")]
    public bool IsEnvironmentDeployed { get; set; }

    /// <summary>
    /// 是否下载中
    /// </summary>
    [JsonProperty("isDownloading")]
    public bool IsDownloading { get; set; }

    /// <summary>
    /// 当前下载进度
    /// </summary>
    [JsonProperty("downloadProgress")]
    public double DownloadProgress { get; set; }

    /// <summary>
    /// 是否正在安装中
    /// </summary>
    [JsonProperty("isInstalling")]
    public bool IsInstalling { get; set; }

    /// <summary>
    /// 安装是否出现了异常
    /// </summary>
    [JsonProperty("isDeploymentException")]
    public bool IsDeploymentException { get; set; }
}
