namespace Calnelio.Live.Api;

/// <summary>
/// 摄像头变换状态
/// </summary>
public static class TransformationState
{
    /// <summary>
    /// 开始变换
    /// </summary>
    public const string TransformStart = "transformStart";

    /// <summary>
    /// 结束变换
    /// </summary>
    public const string TransformCompleted = "transformCompleted";
}
