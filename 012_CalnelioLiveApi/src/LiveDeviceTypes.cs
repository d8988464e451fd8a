namespace Calnelio.Live.Api;

/// <summary>
/// 本地设备类型
/// </summary>
public static class LiveDeviceTypes
{
    /// <summary>
    /// 摄像头
    /// </summary>
    public const string Camera = "camera";
    /// <summary>
    /// 麦克风
    /// </summary>
    public const string Microphone = "microphone";
    /// <summary>
    /// 扬声器
    /// </summary>
    public const string Loudspeaker = "loudspeaker";
}
