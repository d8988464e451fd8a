/*
 * On the MySchool custom startup mode, calls CloudCoursewareService.ShowMySchool with no options;
 * the handler returns StartupModeContext.Continue whether or not the mode matched.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    /// <summary>
    /// --CustomMode MySchool：显示我的学校
    /// </summary>
    internal class MySchoolStartupModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.CustomMode.IsEqualIgnoreCase("MySchool"))
            {
                CloudCoursewareService.ShowMySchool();
            }

            return StartupModeContext.Continue;
        }
    }
}
