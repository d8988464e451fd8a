/*
 * Runs internal slide-capture commands named by ExtensionCommand. Handler calls three Try methods
 * in turn. Each one returns unless the command matches its exact name, so at most one does any
 * work. The captures start either from one courseware id and version, from a CSV batch file, or as
 * a capture service or service runner. Batch work is started without awaiting, and the handler
 * always lets the chain continue.
 */
using System;
using System.Collections.Generic;
using Sytazo.Cli;
using Sytazo.EasiNote.Business.SlideTake.InnerUse.Asp;
using Sytazo.EasiNote.Business.SlideTake.InnerUse.TakeService.Cloud;
using Sytazo.EasiNote.Business.SlideTake.ServiceThumbnailTask.Cooperation;
using Sytazo.EasiNote.Business.SlideTake.ServiceThumbnailTask.Utils;
using Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using Sytazo.EasiNote.Extensions.ProlongedTaskServiceMode.CloudTakeSlideServiceTasks;
using Sytazo.EasiNote.Utils;
using Sytazo.IO;

namespace Sytazo.EasiNote.StartupMode.Handlers.ExtensionCommand
{
    /// <summary>
    /// 内部调试命令，暂不允许外面调用。
    /// </summary>
    internal class InnerCoursewareSlideTakeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (string.IsNullOrWhiteSpace(options.ExtensionCommand))
            {
                return StartupModeContext.Continue;
            }

            TryTakeSlideOfRemoteCourseware(options);
            TryRunAsTakeSlideService(options);
            TryRunAsTakeSlideServiceRunner(options);

            return StartupModeContext.Continue;
        }

        private void TryTakeSlideOfRemoteCourseware(Options options)
        {
            if (options.ExtensionCommand != "TakeSlideOfCourseware")
            {
                return;
            }

            // Without a courseware id, the original arguments are parsed again into
            // SlideTakeOption to read a "CsvFile" option. Without that file path nothing happens.
            if (options.CoursewareId.IsNullOrWhiteSpace())
            {
                var slideTake = CommandLine.Parse(options.OriginArgs).As<SlideTakeOption>();
                if (string.IsNullOrEmpty(slideTake.CsvTaskFilePath))
                {
                    return;
                }

                // The batch runs in the background and is not awaited, so Handler returns before
                // any capture finishes.
                _ = RunTakeSlideTaskAsync(slideTake);
                return;
            }

            // The version must parse as uint. For example, "12" gives "id:12", while "-1" or "v2"
            // leave the method with nothing done.
            if (!uint.TryParse(options.CoursewareVersion, out var coursewareVersion))
            {
                return;
            }

            var courseware = $"{options.CoursewareId}:{coursewareVersion}";

            // 拉取课件
            var debugCoursewareDownloadOption = new DebugCoursewareDownloadOption()
            {
                IsThumbnail = true
            };
            DebugCoursewareThumbnailHelper.PullCourseware(courseware, debugCoursewareDownloadOption);
            EN.Notification.ShowToast("准备开始截图：" + courseware);
        }

        private void TryRunAsTakeSlideService(Options options)
        {
            if (options.ExtensionCommand != "RunAsTakeSlideService")
            {
                return;
            }

            CloudTakeSlideServiceFactory.StartSlideService(false);
        }

        public void TryRunAsTakeSlideServiceRunner(Options options)
        {
            if (options.ExtensionCommand != "RunAsTakeSlideServiceRunner")
            {
                return;
            }

            // The runner variant passes true and also starts the feed-dog provider. An optional
            // single task follows only when both the id and an int version are present.
            CloudTakeSlideServiceFactory.StartSlideService(true);
            CloudTakeSlideServiceFeedDogProvider.StartFeedDog();

            if (string.IsNullOrWhiteSpace(options.CoursewareId))
            {
                return;
            }

            if (!int.TryParse(options.CoursewareVersion, out var coursewareVersion))
            {
                return;
            }

            AspThumbServiceHelper.StartTaskWithAsp(new SlideThumbTaskRequest(options.CoursewareId, coursewareVersion));
        }

        /// <summary>
        /// Target type for CommandLine.Parse(...).As&lt;T&gt;(); the Option attribute maps
        /// "CsvFile" onto the path property.
        /// </summary>
        class SlideTakeOption
        {
            [Option("CsvFile")]
            public string CsvTaskFilePath { get; set; }
        }

        private static async Task RunTakeSlideTaskAsync(SlideTakeOption slideTakeOption)
        {
            // Coursewares from the CSV file are processed one after another; each remote task is
            // awaited before the next entry is read.
            await foreach (var (coursewareId, coursewareVersion)
                           in EasiNoteCoursewareBatchCsvTaskFileHelper.ParseAsync(
                               new System.IO.FileInfo(slideTakeOption.CsvTaskFilePath)))
            {
                Log.Info($"[RunTakeSlideTaskAsync] 开始截图 {coursewareId}:{coursewareVersion}");
                var producer = new SlideThumbCooperationProducer(new SlideThumbTaskRequest(coursewareId, coursewareVersion) { SlideHashList = new List<string>() });
                producer.ShouldAutoCloseShellClient = true;
                // With these two flags the shell client closes itself, and a shell exit is
                // reported as a failure rather than left pending.
                producer.ShouldRaiseFailWhenShellExit = true;

                try
                {
                    var response = await RemoteCooperationFactory.StartRemoteCooperationTask(producer).ConfigureAwait(false);
                    // Success is logged as false when the response has no Result.
                    Log.Info($"[RunTakeSlideTaskAsync] 完成截图 {coursewareId}:{coursewareVersion} ProcessId={response.ProcessId} Success={response.Result?.Success ?? false}");
                }
                catch (Exception ex)
                {
                    // Each entry catches its own exception, so one failed courseware is logged and
                    // the loop moves on to the next.
                    Log.Info($"[RunTakeSlideTaskAsync] 完成截图 {coursewareId}:{coursewareVersion} 异常 {ex}");
                }
            }
        }
    }
}
