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
    /// 暂停（窗体最小化）
    /// </summary>
    Pause = 10,
    /// <summary>
    /// 停止（窗体关闭）
    /// </summary>
    Stop = 20
}
