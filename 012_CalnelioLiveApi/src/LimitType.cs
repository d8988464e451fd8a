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
    CameraMuteLimit,
    /// <summary>
    /// 其他版本的写法：Camera 为没有空闲的上台位置，Microphone 为摄像头被禁用
    /// </summary>
    Camera = MaxCountLimit,
    Microphone = CameraMuteLimit
}
