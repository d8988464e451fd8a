using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Rennorex.Logging
{
    /// <summary>
    /// 与应用程序进行交互的门户类，用于实现日志文件的写入。
    /// </summary>
    public interface ILogger
    {
        #region Content

        /// <summary>
        /// 写入跟踪内容。主要用于记录操作的流程。
        /// </summary>
        /// <param name="text">将要写入日志的文本内容。如果为 null 则不写入内容。</param>
        /// <param name="callerMemberName"><strong>不需要传递此参数，由系统自动从调用方法的方法名传入。</strong></param>
        void Trace(string text, [CallerMemberName] string callerMemberName = default);

        /// <summary>
        /// 写入消息。
        /// </summary>
        /// <param name="text">将要写入日志的文本内容。如果为 null 则不写入内容。</param>
        /// <param name="callerMemberName"><strong>不需要传递此参数，由系统自动从调用方法的方法名传入。</strong></param>
        void Message(string text, [CallerMemberName] string callerMemberName = default);

        /// <summary>
        /// 写入警告。
        /// </summary>
        /// <param name="message">将要写入日志的文本内容。如果为 null 则不写入内容。</param>
        /// <param name="callerMemberName"><strong>不需要传递此参数，由系统自动从调用方法的方法名传入。</strong></param>
        void Warning(string message, [CallerMemberName] string callerMemberName = default);

        /// <summary>
        /// 写入错误。
        /// </summary>
        /// <param name="message">将要写入日志的文本内容。如果为 null 则不写入内容。</param>
        /// <param name="exception">异常信息。可以为 null（表示没有更详细异常信息可以被记录）。</param>
        /// <param name="callerMemberName"><strong>不需要传递此参数，由系统自动从调用方法的方法名传入。</strong></param>
        void Error(string message, Exception exception = default, [CallerMemberName] string callerMemberName = default);

        /// <summary>
        /// 写入错误。
        /// </summary>
        /// <param name="exception">异常信息。</param>
        /// <param name="message">将要写入日志的文本内容。可以为 null（表示没有附加的额外文本）。</param>
        /// <param name="callerMemberName"><strong>不需要传递此参数，由系统自动从调用方法的方法名传入。</strong></param>
        void Error(Exception exception, string message = default, [CallerMemberName] string callerMemberName = default);

        /// <summary>
        /// 写入致命错误。（错误往往导致方法无法完成，而致命错误则往往导致程序进程关闭。）
        /// </summary>
        /// <param name="exception">异常信息。</param>
        /// <param name="message">将要写入日志的文本内容。不可以为 null。</param>
        /// <param name="callerMemberName"><strong>不需要传递此参数，由系统自动从调用方法的方法名传入。</strong></param>
        void Fatal(Exception exception, string message, [CallerMemberName] string callerMemberName = default);

        #endregion
    }
}
