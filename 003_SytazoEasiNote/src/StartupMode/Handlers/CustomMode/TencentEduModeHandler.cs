/*
 * On the TencentEdu custom startup mode, opens a third-party courseware by passing the fixed
 * source name "TencentEdu" and the options' CoursewareId; unlike the school handler, no version is
 * passed.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    /// <summary>
    /// --CustomMode TencentEdu：打开腾讯教育平台传来的课件
    /// </summary>
    internal class TencentEduModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.CustomMode.IsEqualIgnoreCase("TencentEdu"))
            {
                CloudCoursewareService.OpenThirdPartyCourseware("TencentEdu", options.CoursewareId);
            }

            return StartupModeContext.Continue;
        }
    }
}
