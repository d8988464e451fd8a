/*
 * On a matching CustomMode, opens the cloud courseware by id and version; any other mode passes
 * through.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    /// <summary>
    /// --CustomMode CoursewareOpen：以编辑打开云端课件
    /// </summary>
    internal class CoursewareOpenStartupModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.CustomMode.IsEqualIgnoreCase("CoursewareOpen"))
            {
                // AppMode.Edit is fixed here, and no option selects display instead.
                CloudCoursewareService.OpenCourseware(AppMode.Edit, options.CoursewareId, options.CoursewareVersion);
            }

            // Returned whether or not the mode matched.
            return StartupModeContext.Continue;
        }
    }
}
