// Part of the paid-resource stand-in (see PaidResourceStore): a synchronised paid resource opens only when paid,
// which it never is here.
using Sytazo.EasiNote.CoursewareService.CoursewareSync.AfterHandlers;

namespace Sytazo.EasiNote.Business.PaidResources.Management
{
    /// <summary>
    /// 课件同步之后检查其中的付费资源
    /// </summary>
    public class PaidResourceCheckHandler : ICoursewareSyncAfterHandler
    {
        public bool CanOpen(string resourceId) => PaidResourceStore.IsPaid(resourceId);
    }
}
