/*
 * Holds one cloud courseware request. Opening it only writes a log line naming the local Id, or
 * the remote Id when the local one is null, and then completes at once.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud.Models;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.Courseware.CoursewareOpen.Shell
{
    /// <summary>
    /// Shell 下载并打开一个云课件
    /// </summary>
    public class ShellCoursewareDownloadAndOpenHandler
    {
        private readonly CoursewareOpenArgument _argument;

        public ShellCoursewareDownloadAndOpenHandler(CoursewareOpenArgument argument)
        {
            _argument = argument;
        }

        /// <summary>
        /// 下载并打开；课件云不可用时只记录
        /// </summary>
        public Task OpenCloudCourseware()
        {
            // With both Ids null, the log shows an empty Id.
            Log.Info($"[CoursewareOpen] Courseware {_argument.CoursewareId ?? _argument.CoursewareRemoteId} is to be opened from the courseware cloud.");
            return Task.CompletedTask;
        }
    }
}
