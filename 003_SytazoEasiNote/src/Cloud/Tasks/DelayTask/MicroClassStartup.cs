/*
 * Starts the micro-class package download in the background. It skips interactive whiteboard
 * hardware and runs that are not cloud runs, and waits five minutes first so the large download
 * does not compete with startup.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.Utils;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Sytazo.EasiNote.Cloud.Tasks.DelayTask
{
    internal static class MicroClassStartup
    {
        /// <summary>
        /// 微课包检查更新，推入后台线程
        /// </summary>
        internal static void Run()
        {
            if (HardwareRecognizer.IsIwb)
            {
                return;
            }
            if (!EN.CommandOptions.IsCloud)
            {
                return;
            }
            
            // Runs as fire-and-forget and is not awaited. Run returns at once, and no caller
            // observes an exception from the download.
            Task.Run(async () =>
            {
                // 微课生产强依赖，但是下载有1GB级别，时间敏感度较低
                await Task.Delay(TimeSpan.FromMinutes(5));
                // Both services are resolved only after the delay, so they must be registered in
                // the container within those five minutes.
                IMicroClassDownloadCloudViewModel microClassVm = Container.Current.Get<IMicroClassDownloadCloudViewModel>();
                IMicroClassDownloadCloudProvider microClass = Container.Current.Get<IMicroClassDownloadCloudProvider>();
                await microClass.DownloadAsync(microClassVm);
            });
        }
    }
}
