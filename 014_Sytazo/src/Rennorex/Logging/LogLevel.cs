namespace Rennorex.Logging
{
    /// <summary>
    /// 日志等级。用于从指定的等级提供记录的下限（小于下限的内容不记录）。
    /// </summary>
    public enum LogLevel
    {
        /// <summary>
        /// 无。
        /// </summary>
        None,

        /// <summary>
        /// 致命错误。
        /// </summary>
        Fatal,

        /// <summary>
        /// 错误。
        /// </summary>
        Error,

        /// <summary>
        /// 警告。
        /// </summary>
        Warning,

        /// <summary>
        /// 消息。
        /// </summary>
        Message,

        /// <summary>
        /// 细节。
        /// </summary>
        Detail = 0xF0,
    }
}
