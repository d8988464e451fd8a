/*
 * Handles the InnerAutoTest custom startup mode: when CustomMode matches, it runs the cloud
 * courseware auto test with the courseware id and version from the command-line options.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    /// <summary>
    /// 内部测试命令 --CustomMode InnerAutoTest：对云端课件运行自动测试
    /// </summary>
    internal class InnerAutoTestHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.CustomMode.IsEqualIgnoreCase("InnerAutoTest"))
            {
                CloudCoursewareService.RunAutoTest(options.CoursewareId, options.CoursewareVersion);
            }

            // The same result is returned whether or not the mode matched.
            return StartupModeContext.Continue;
        }
    }
}
