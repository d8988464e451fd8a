/*
 * On a matching CustomMode, analyses the cloud courseware named by id and version; any other mode
 * passes through.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    /// <summary>
    /// --CustomMode AnalysisCourseware：分析云端课件
    /// </summary>
    internal class AnalysisCoursewareStartupModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.CustomMode.IsEqualIgnoreCase("AnalysisCourseware"))
            {
                CloudCoursewareService.AnalyseCourseware(options.CoursewareId, options.CoursewareVersion);
            }

            // Returned on both paths, so a match does not change the result.
            return StartupModeContext.Continue;
        }
    }
}
