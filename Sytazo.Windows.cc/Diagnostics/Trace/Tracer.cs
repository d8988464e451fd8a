/*
 * Two static settings with defaults: the level is Info and the tag set is empty. DebugTags keeps a
 * reference to the set it is given rather than a copy, so later changes to that set show through.
 */
using System.Collections.Generic;

namespace Sytazo.Diagnostics.Trace
{
    /// <summary>
    /// 追踪的全局设置
    /// </summary>
    public static class Tracer
    {
        /// <summary>
        /// 记录的最低严重程度
        /// </summary>
        public static TraceLevel TraceLevel { get; set; } = TraceLevel.Info;

        /// <summary>
        /// 开启的调试标签
        /// </summary>
        public static DebugTags EnabledDebugTags { get; set; } = new DebugTags(new HashSet<string>());
    }

    /// <summary>
    /// 一组开启的调试标签
    /// </summary>
    public class DebugTags
    {
        private readonly ISet<string> _tags;

        public DebugTags(ISet<string> tags)
        {
            _tags = tags;
        }
    }
}
