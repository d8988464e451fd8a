namespace Rennorex.Logging;

/// <summary>
/// Levels rise with verbosity. Detail is 240, which leaves room for new levels between Message and
/// Detail.
/// </summary>
public enum LogLevel
{
    /// <summary>
    ///     什么都不记录的日志级别。
    /// </summary>
    /// <remarks>
    ///     可以用于在正式环境下关闭日志。
    /// </remarks>
    None = 0,

    /// <summary>
    ///     严重错误。
    /// </summary>
    Fatal = 1,

    /// <summary>
    ///     错误。
    /// </summary>
    Error = 2,

    /// <summary>
    ///     警告。
    /// </summary>
    Warning = 3,

    /// <summary>
    ///     一般的消息记录。
    /// </summary>
    Message = 4,

    /// <summary>
    ///     非常详细，一般不会输出到日志中。
    /// </summary>
    /// <remarks>
    ///     对于此级别的日志，一般称之为 Debug 输出。
    /// </remarks>
    Detail = 240
}
