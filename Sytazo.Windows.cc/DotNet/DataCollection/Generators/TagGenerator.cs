using System.Linq;

namespace Sytazo.DotNet.DataCollection.Generators
{
    /// <summary>
    /// 生成日志的标签
    /// </summary>
    public static class TagGenerator
    {
        /// <summary>
        /// 以逗号连接非空的标签；没有时为空字符串
        /// </summary>
        public static string FromTags(params string[]? tags) =>
            string.Join(",", (tags ?? System.Array.Empty<string>()).Where(tag => !string.IsNullOrWhiteSpace(tag)));
    }
}
