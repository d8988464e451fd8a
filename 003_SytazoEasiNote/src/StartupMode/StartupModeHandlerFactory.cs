/*
 * Picks which startup handlers run for a set of options and runs them through a
 * StartupModeHandlerChain. CustomStartupModeInitializeHandler always comes first, so its
 * mode-clash and minimum-version checks can stop everything after it. The custom-mode handlers are
 * added only when CustomMode is non-blank. The extension-command handlers are added only when
 * ExtensionCommand is non-blank, and both groups can be present together.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Sytazo.EasiNote.StartupMode.Handlers;
using Sytazo.EasiNote.StartupMode.Handlers.CustomMode;
using Sytazo.EasiNote.StartupMode.Handlers.ExtensionCommand;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiNote.StartupMode
{
    internal static class StartupModeHandlerFactory
    {
        /// <summary>
        /// Yields handlers lazily in a fixed order. For example, a blank CustomMode with
        /// ExtensionCommand "PullCourseware" yields the init handler and then the four extension
        /// handlers.
        /// </summary>
        private static IEnumerable<IStartupModeHandler> BuildChainHandlers(bool isContainsCustomMode, bool isContainsExtensionCommand)
        {
            yield return new CustomStartupModeInitializeHandler();

            if (isContainsCustomMode)
            {
                yield return new AigcClassroomObservationCustomModeHandler();
                yield return new BravalioCustomModeHandler();
                yield return new TencentEduModeHandler();
                yield return new CoursewareOpenStartupModeHandler();
                yield return new SchoolCoursewareOpenStartupModeHandler();
                yield return new LoginCustomModeHandler();
                yield return new ShowIwbCoursewareListStartupModeHandler();
                yield return new MySchoolStartupModeHandler();
                yield return new InnerCoursewareOpenTestHandler();
                yield return new InnerAutoTestHandler();
                yield return new AnalysisCoursewareStartupModeHandler();
                yield return new CoursewareSlidesOperationStartupModeHandler();
                yield return new ProlongedTaskServiceModeHandler();
                yield return new DownloadCoursewareFileStartupModeHandler();
            }

            if (isContainsExtensionCommand)
            {
                yield return new InnerCoursewareSlideTakeHandler();
                yield return new InnerCoursewareDebugPullHandler();
                yield return new PptxToEnbxModeHandler();
                yield return new InnerDebugCustomModeHandler();
            }
        }

        public static ValueTask HandleAsync(Options options)
        {
            var chainHandler = new StartupModeHandlerChain(
                BuildChainHandlers(options.CustomMode.IsNotNullOrWhiteSpace(), options.ExtensionCommand.IsNotNullOrWhiteSpace()));
            return chainHandler.Handle(new StartupModeContext(options));
        }
    }
}
