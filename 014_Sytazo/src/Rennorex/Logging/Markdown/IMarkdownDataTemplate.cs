using System;
using System.Collections.Generic;

namespace Rennorex.Logging.Markdown
{
    /// <summary>
    /// Markdown 的数据模板。
    /// </summary>
    /// <typeparam name="T">要进行本地化的数据项。</typeparam>
    public interface IMarkdownDataTemplate<T>
    {
        /// <summary>
        /// 获取用于本地化的模板或字典。
        /// </summary>
        IDictionary<string, Func<T, string>> ToDictionary();
    }
}
