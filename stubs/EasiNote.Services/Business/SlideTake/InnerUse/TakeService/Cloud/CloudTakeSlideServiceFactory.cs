// Stand-in for the cloud slide-thumbnail service, which takes its tasks from the courseware cloud and cannot be
// had here: starting it is logged and no task is taken.
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.SlideTake.InnerUse.TakeService.Cloud
{
    /// <summary>
    /// 作为云端截图服务运行
    /// </summary>
    public static class CloudTakeSlideServiceFactory
    {
        public static void StartSlideService(bool isRunner) =>
            Log.Info($"[CloudTakeSlideService] The courseware cloud is not available here: the slide service (runner: {isRunner}) takes no tasks.");
    }
}
