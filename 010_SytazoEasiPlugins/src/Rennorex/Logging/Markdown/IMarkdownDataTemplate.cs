namespace Rennorex.Logging.Markdown;

/// <summary>
///     提供将指定类型的列表类型呈现为 Markdown 中的表格内容。
/// </summary>
public interface IMarkdownDataTemplate<T>
{
    /// <summary>
    /// Maps each column header to a function that turns one row item into that cell's text.
    /// </summary>
    IDictionary<string, Func<T, string>> ToDictionary();
}
