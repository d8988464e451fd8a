/*
 * Declares an empty interface together with an empty implementation of it.
 */
namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 会员任务的状态，启动时登记到容器
    /// </summary>
    public interface IVipTasksStateProvider
    {
    }

    public class VipTasksStateProvider : IVipTasksStateProvider
    {
    }
}
