namespace Calnelio.Live.Api;
/// <summary>
/// 渲染状态
/// </summary>
public enum RenderState
{
    /// <summary>
    /// 开启窗体渲染（默认）
    /// </summary>
    Start = 0,
    /// <summary>
    /// 开启渲染（其他版本的写法）
    /// </summary>
    RenderStateStart = Start,
    Default = Start,
    /// <summary>
    /// 暂停（窗体最小化）
    /// </summary>
    Pause = 10,
    /// <summary>
    /// 窗体隐藏、用户不在台上（其他版本的写法）
    /// </summary>
    RenderStateDisable = Pause,
    UserNotPresent = Pause,
    StudentNotPresent = Pause,
    /// <summary>
    /// 停止（窗体关闭）
    /// </summary>
    Stop = 20,
    /// <summary>
    /// 其他版本在窗体关闭时上报的状态
    /// </summary>
    RenderStateEnable = Stop
}
