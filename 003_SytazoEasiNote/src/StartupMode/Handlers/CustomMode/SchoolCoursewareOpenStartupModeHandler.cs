/*
 * On the SchoolCoursewareOpen custom startup mode, opens a school courseware identified by the
 * options' CoursewareId and CoursewareVersion through the cloud courseware service; matching or
 * not, the handler yields StartupModeContext.Continue.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    /// <summary>
    /// --CustomMode SchoolCoursewareOpen：打开校本课件
    /// </summary>
    internal class SchoolCoursewareOpenStartupModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.CustomMode.IsEqualIgnoreCase("SchoolCoursewareOpen"))
            {
                CloudCoursewareService.OpenSchoolCourseware(options.CoursewareId, options.CoursewareVersion);
            }

            return StartupModeContext.Continue;
        }
    }
}
