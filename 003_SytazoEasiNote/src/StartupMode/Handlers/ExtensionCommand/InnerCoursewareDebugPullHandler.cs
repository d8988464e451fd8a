/*
 * Handles two debug extension commands that pull courseware through DebugCoursewareThumbnailHelper
 * and always returns Continue.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.SlideTake.ServiceThumbnailTask.Utils;

namespace Sytazo.EasiNote.StartupMode.Handlers.ExtensionCommand
{
    /// <summary>
    /// 内部调试命令：抓取课件
    /// </summary>
    class InnerCoursewareDebugPullHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            // For "PullCourseware" the raw ExtensionCommandParams string is passed as the
            // courseware argument.
            if (context.Options.ExtensionCommand == "PullCourseware")
            {
                DebugCoursewareThumbnailHelper.PullCourseware(context.Options.ExtensionCommandParams);
            }

            if (context.Options.ExtensionCommand == "DownloadDebugCourseware")
            {
                // Builds "id:version" without checking either part. For example, id "abc" and
                // version "3" give "abc:3", and ExtensionCommandParams is used as the download
                // folder instead.
                var courseware = context.Options.CoursewareId + ":" + context.Options.CoursewareVersion;
                var targetFolder = context.Options.ExtensionCommandParams;
                DebugCoursewareThumbnailHelper.PullCourseware(courseware, new DebugCoursewareDownloadOption()
                {
                    IsDownload = true,
                    DownloadTargetFolder = targetFolder
                });
            }

            return StartupModeContext.Continue;
        }
    }
}
