// Stand-in for the paid-resource (billing) service, which cannot be had here: no resource is paid for.
namespace Sytazo.EasiNote.Business.PaidResources
{
    /// <summary>
    /// 付费资源的购买状态
    /// </summary>
    public static class PaidResourceStore
    {
        /// <summary>
        /// 当前用户是否已购买资源 <paramref name="resourceId"/>：总是未购买
        /// </summary>
        public static bool IsPaid(string resourceId) => false;
    }
}
