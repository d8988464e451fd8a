namespace Calnelio.Live.Api;

/// <summary>
/// 开始直播类型
/// </summary>
public static class StartLiveTypes
{
    /// <summary>
    /// 视频直播
    /// </summary>
    public const string Video = "VIDEO";
    /// <summary>
    /// 音频直播
    /// </summary>
    public const string Audio = "AUDIO";
}
