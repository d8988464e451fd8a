/*
 * When ExtensionCommand is exactly InnerDebug, calls Debugger.Launch to prompt for a debugger to
 * attach, then continues startup with StartupModeContext.Continue.
 */
using System.Threading.Tasks;
using System.Diagnostics;

namespace Sytazo.EasiNote.StartupMode.Handlers.ExtensionCommand
{
    /// <summary>
    /// 内部调试命令 --ExtensionCommand InnerDebug：请求附加调试器
    /// </summary>
    internal class InnerDebugCustomModeHandler : IStartupModeHandler
    {
        public Task<bool> Handler(StartupModeContext context)
        {
            var options = context.Options;
            // A plain == comparison, so unlike the IsEqualIgnoreCase checks the case must match.
            if (options.ExtensionCommand == "InnerDebug")
            {
                Debugger.Launch();
            }

            return StartupModeContext.Continue;
        }
    }
}
