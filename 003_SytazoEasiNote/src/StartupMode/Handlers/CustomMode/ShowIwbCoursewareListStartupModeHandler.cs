/*
 * On the ShowIwbCoursewareList custom startup mode, calls
 * CloudCoursewareService.ShowCoursewareList without passing anything from the options; the handler
 * returns StartupModeContext.Continue whether or not the mode matched.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    /// <summary>
    /// --CustomMode ShowIwbCoursewareList：在会议平板上显示课件列表
    /// </summary>
    internal class ShowIwbCoursewareListStartupModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.CustomMode.IsEqualIgnoreCase("ShowIwbCoursewareList"))
            {
                CloudCoursewareService.ShowCoursewareList();
            }

            return StartupModeContext.Continue;
        }
    }
}
