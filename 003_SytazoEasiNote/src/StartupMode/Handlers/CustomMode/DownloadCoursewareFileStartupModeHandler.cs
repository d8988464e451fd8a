/*
 * On a matching CustomMode, downloads the cloud courseware by id and version to the path given in
 * ExtensionCommandParams; otherwise it does nothing.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    /// <summary>
    /// --CustomMode DownloadCoursewareFile：把云端课件下载到 --ExtensionCommandParams 的文件夹
    /// </summary>
    internal class DownloadCoursewareFileStartupModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.CustomMode.IsEqualIgnoreCase("DownloadCoursewareFile"))
            {
                // Unlike the other custom-mode handlers here, this one forwards a third option,
                // ExtensionCommandParams.
                CloudCoursewareService.DownloadCoursewareFile(options.CoursewareId, options.CoursewareVersion, options.ExtensionCommandParams);
            }

            // Returned whether or not the mode matched.
            return StartupModeContext.Continue;
        }
    }
}
