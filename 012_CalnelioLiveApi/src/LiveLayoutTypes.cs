namespace Calnelio.Live.Api;

/// <summary>
/// 直播布局类型
/// </summary>
public static class LiveLayoutTypes
{
    /// <summary>
    /// 摄像头布局
    /// </summary>
    public const string CameraRect = "cameraRect";
    /// <summary>
    /// 布局变换
    /// </summary>
    public const string TransformRange = "transformRange";
    /// <summary>
    /// 变换数据
    /// </summary>
    public const string TransformInfo = "transformInfo";
}
