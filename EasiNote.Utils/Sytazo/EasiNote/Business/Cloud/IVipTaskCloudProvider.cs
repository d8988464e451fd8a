/*
 * Declares a synchronous start and an awaitable stop for the member task module.
 */
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 会员任务模块：用户登录后开始，退出登录前结束
    /// </summary>
    public interface IVipTaskCloudProvider
    {
        void InitialVipTaskModule();

        Task ExitVipTaskModule();
    }
}
