/*
 * Builds Markdown text and writes it through an ILogger: MessageTable renders items as a pipe
 * table at message level, and TraceCode wraps code in a fenced block at trace level.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;

namespace Rennorex.Logging.Markdown
{
    /// <summary>
    /// 把数据格式化为 Markdown 写入日志。
    /// </summary>
    public static class MarkdownLogFormatter
    {
        /// <summary>
        /// 以消息级别写入一个表格：每个数据项一行，<paramref name="columns"/> 的每个键一列。
        /// </summary>
        public static void MessageTable<T>(this ILogger logger, string title, IEnumerable<T> items,
            IDictionary<string, Func<T, string>> columns, [CallerMemberName] string callerMemberName = default)
        {
            var builder = new StringBuilder(title).Append('\n').Append('\n');
            // Header and row cells come from columns.Keys and columns.Values, which must enumerate
            // in matching order; with keys Name and Size this gives "| Name | Size |" and then "|
            // --- | --- |". An empty items list leaves only these two lines.
            builder.Append("| ").Append(string.Join(" | ", columns.Keys.Select(Escape))).Append(" |\n");
            builder.Append('|').Append(string.Concat(columns.Keys.Select(_ => " --- |"))).Append('\n');
            foreach (var item in items)
            {
                builder.Append("| ").Append(string.Join(" | ", columns.Values.Select(column => Escape(column(item))))).Append(" |\n");
            }

            logger.Message(builder.ToString(), callerMemberName);
        }

        /// <summary>
        /// 以跟踪级别写入一段代码。
        /// </summary>
        public static void TraceCode(this ILogger logger, string title, string language, string code,
            [CallerMemberName] string callerMemberName = default)
        {
            logger.Trace($"{title}\n\n```{language}\n{code}\n```\n", callerMemberName);
        }

        /// <summary>
        /// Cells escape the pipe character and turn line breaks into spaces so each row stays on
        /// one line; a null cell becomes empty. The title is not escaped.
        /// </summary>
        private static string Escape(string text) => (text ?? string.Empty).Replace("|", "\\|").Replace("\r", "").Replace("\n", " ");
    }
}
