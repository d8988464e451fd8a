namespace Calnelio.Live.Api;

/// <summary>
/// 互动窗口展示状态
/// </summary>
public enum InteractionWindowState
{
    /// <summary>
    /// 初始态（根据UserInfo中Positions位置信息展示）
    /// </summary>
    Initial,
    /// <summary>
    /// 拖拽后窗口具备此状态（根据窗口自身大小、坐标位置）
    /// </summary>
    Transformed,
    /// <summary>
    /// 双指张开后显示的窗口（监听者传入的大小、坐标位置）
    /// </summary>
    Maximization,
    /// <summary>
    /// 其他版本的写法：Closed、Normal 为初始态，Zoomed 为拖拽后，Maximized 为最大化
    /// </summary>
    Closed = Initial,
    Normal = Initial,
    Zoomed = Transformed,
    Maximized = Maximization
}
