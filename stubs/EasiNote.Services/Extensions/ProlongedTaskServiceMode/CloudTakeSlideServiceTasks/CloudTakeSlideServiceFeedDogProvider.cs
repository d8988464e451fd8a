// Stand-in for the watchdog of the cloud slide-thumbnail service (see CloudTakeSlideServiceFactory), which cannot be
// had here: starting it is logged.
using Sytazo.IO;

namespace Sytazo.EasiNote.Extensions.ProlongedTaskServiceMode.CloudTakeSlideServiceTasks
{
    /// <summary>
    /// 向云端截图服务的看门狗定时报告存活
    /// </summary>
    public static class CloudTakeSlideServiceFeedDogProvider
    {
        public static void StartFeedDog() =>
            Log.Info("[CloudTakeSlideService] The cloud slide service is not available here: no watchdog is fed.");
    }
}
