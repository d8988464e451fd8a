/*
 * Adds a Trace overload with no text, so the entry carries only the caller's name supplied by
 * CallerMemberName.
 */
using System.Runtime.CompilerServices;

namespace Rennorex.Logging
{
    public static class LoggerExtensions
    {
        /// <summary>
        /// 只记录调用方法的名称，用于跟踪流程。
        /// </summary>
        public static void Trace(this ILogger logger, [CallerMemberName] string callerMemberName = default)
        {
            logger.Trace(string.Empty, callerMemberName);
        }
    }
}
