namespace Calnelio.Live.Api;

/// <summary>
/// 视频互动窗浮窗按钮Id/Name
/// </summary>
public static class InteractionWindowButtonNames
{
    /// <summary>
    /// 下台按钮
    /// </summary>
    public const string DownStage = "downStage";

    /// <summary>
    /// 发奖杯按钮
    /// </summary>
    public const string Trophy = "trophy";

    /// <summary>
    /// 授权按钮
    /// </summary>
    public const string Authorize = "authorize";

    /// <summary>
    /// 麦克风按钮
    /// </summary>
    public const string Mute = "mute";

}
