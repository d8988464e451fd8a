// Stand-in for the cloud thumbnail service's task queue, which cannot be had here: the task is logged and not run.
using Sytazo.EasiNote.Business.SlideTake.ServiceThumbnailTask.Cooperation;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.SlideTake.InnerUse.Asp
{
    /// <summary>
    /// 把缩略图任务交给云端缩略图服务
    /// </summary>
    public static class AspThumbServiceHelper
    {
        public static void StartTaskWithAsp(SlideThumbTaskRequest request) =>
            Log.Info($"[AspThumbService] The cloud thumbnail service is not available here: {request.CoursewareId}:{request.CoursewareVersion} is not taken.");
    }
}
