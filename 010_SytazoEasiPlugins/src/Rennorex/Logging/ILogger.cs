/*
 * Declares a logging contract from trace to fatal, where the compiler fills in each method's
 * caller name when it is left out.
 */
using System.Runtime.CompilerServices;

namespace Rennorex.Logging;

/// <summary>
///     提供与日志功能相关的方法。
/// </summary>
public interface ILogger
{
    void Trace(string text, [CallerMemberName] string? callerMemberName = null);

    void Message(string text, [CallerMemberName] string? callerMemberName = null);

    void Warning(string message, [CallerMemberName] string? callerMemberName = null);

    /// <summary>
    /// The two Error overloads put either the text or the exception first, and the other one is
    /// optional.
    /// </summary>
    void Error(string message, Exception? exception = null, [CallerMemberName] string? callerMemberName = null);

    void Error(Exception exception, string? message = null, [CallerMemberName] string? callerMemberName = null);

    void Fatal(Exception exception, string message, [CallerMemberName] string? callerMemberName = null);
}
