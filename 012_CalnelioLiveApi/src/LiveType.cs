namespace Calnelio.Live.Api;

/// <summary>
/// 课堂直播类型
/// </summary>
public enum LiveType
{
    /// <summary>
    /// 视频课堂
    /// </summary>
    Video,
    /// <summary>
    /// 音频课堂
    /// </summary>
    Audio
}
