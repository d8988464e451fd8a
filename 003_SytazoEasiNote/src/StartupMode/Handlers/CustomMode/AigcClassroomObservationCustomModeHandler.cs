/*
 * Opens AI classroom observation for the given courseware when CustomMode matches; any other mode
 * passes through.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud;

namespace Sytazo.EasiNote.StartupMode.Handlers.CustomMode
{
    /// <summary>
    /// --CustomMode AigcClassroomObservation：打开课件的 AI 课堂观察
    /// </summary>
    internal class AigcClassroomObservationCustomModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            if (options.CustomMode.IsEqualIgnoreCase("AigcClassroomObservation"))
            {
                // Only CoursewareId is passed; the version option is not used for this mode.
                CloudCoursewareService.OpenClassroomObservation(options.CoursewareId);
            }

            // The same result is returned whether or not the mode matched.
            return StartupModeContext.Continue;
        }
    }
}
