namespace Calnelio.Live.Api;

/// <summary>
/// 功能标识
/// </summary>
public static class LiveFunctionNames
{
    /// <summary>
    /// 麦克风（原语音）
    /// </summary>
    public const string Microphone = "microphone";
    /// <summary>
    /// 摄像头
    /// </summary>
    public const string Camera = "camera";
    /// <summary>
    /// 变换（调整底板位置和缩放）
    /// </summary>
    public const string CameraTransform = "cameraTransform";
    /// <summary>
    /// 双屏模式
    /// </summary>
    public const string DualScreen = "DualScreen";
}
