namespace Calnelio.Live.Api;

/// <summary>
/// IM通信失败的标识
/// </summary>
public static class ImCommunicationFailedId
{
    /// <summary>
    /// 广播直播窗口状态变化
    /// </summary>
    public const string BroadcastLayoutChange = "Broadcast_LayoutChange";
}
