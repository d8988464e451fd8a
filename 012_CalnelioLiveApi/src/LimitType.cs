namespace Calnelio.Live.Api;

/// <summary>
/// 文案类型
/// </summary>
public enum LimitType
{
    /// <summary>
    /// 超出发言人数限制
    /// </summary>
    MaxCountLimit,
    /// <summary>
    /// 学生摄像头禁用
    /// </summary>
    CameraMuteLimit
}
