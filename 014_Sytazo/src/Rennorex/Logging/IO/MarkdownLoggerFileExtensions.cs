/*
 * Fluent setter for MarkdownLogger.IsWholeFileOverride; the flag is checked only before a file's
 * first successful write, so it must be set before logging starts.
 */
using Rennorex.Logging.Markdown;

namespace Rennorex.Logging.IO
{
    public static class MarkdownLoggerFileExtensions
    {
        /// <summary>
        /// 设置日志文件在本次运行第一次写入时是否被整个覆盖（而不是追加）。返回同一个日志。
        /// </summary>
        public static MarkdownLogger WithWholeFileOverride(this MarkdownLogger logger, bool isWholeFileOverride = true)
        {
            logger.IsWholeFileOverride = isWholeFileOverride;
            return logger;
        }
    }
}
