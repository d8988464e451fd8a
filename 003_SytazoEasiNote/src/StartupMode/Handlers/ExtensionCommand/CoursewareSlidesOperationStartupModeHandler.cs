/*
 * Starts a slide operation with the command line options when the custom mode is exactly
 * "CoursewareSlidesOperation", using a case-sensitive compare. It always lets the chain continue.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Extensions.CoursewareSlidesOperations;
using Sytazo.EasiNote.Utils;

namespace Sytazo.EasiNote.StartupMode.Handlers.ExtensionCommand
{
    /// <summary>
    /// CoursewareStu 发来的命令做幻灯片操作
    /// </summary>
    internal class CoursewareSlidesOperationStartupModeHandler : IStartupModeHandler
    {
        private const string CommandName = "CoursewareSlidesOperation";

        public Task<bool> Handler(StartupModeContext context)
        {
            if (context.Options.CustomMode == CommandName)
                StartCoursewareSlidesOperation(context.Options);
            // The chain continues whether or not the command matched, so later handlers still see
            // the same options.
            return StartupModeContext.Continue;
        }

        private static void StartCoursewareSlidesOperation(Options options)
        {
            CoursewareSlidesOperationRemoteCooperationProducer.StartCoursewareSlidesOperation(options);
        }
    }
}
