using Sytazo.EasiNote.Business.DuplexInstance.Server;

namespace Sytazo.EasiNote.Cloud;

/// <summary>
/// 通知各 Shell 客户端（广播给所有 Shell）
/// </summary>
internal static class CloudClientHelper
{
    /// <summary>
    /// 会议平板上要显示授课窗口
    /// </summary>
    public static void NotifyDisplayWindowOnIwb() => ServerProxy.Instance.Broadcast(nameof(NotifyDisplayWindowOnIwb), null);

    /// <summary>
    /// 授课窗口提示课件受版权保护，不能打开
    /// </summary>
    public static void NotifyDisplayWindowShowCopyRightProtectionHint() =>
        ServerProxy.Instance.Broadcast(nameof(NotifyDisplayWindowShowCopyRightProtectionHint), null);
}
