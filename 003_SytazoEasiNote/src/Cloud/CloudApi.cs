using Sytazo.EasiNote.Business.Cloud;
using Sytazo.EasiNote.UI.Tray;

namespace Sytazo.EasiNote.Cloud;

/// <summary>
/// Cloud 进程的入口对象，在 Cloud 启动时设置
/// </summary>
public static class CloudApi
{
    /// <summary>
    /// 托盘及其窗口
    /// </summary>
    public static INotifyProvider NotifyIconProvider { get; set; } = null!;

    /// <summary>
    /// 会员任务（登记在容器中）
    /// </summary>
    public static IVipTaskCloudProvider VipTask => Composition.Container.Current.Get<IVipTaskCloudProvider>();
}
