// Stand-in for dotnetCampus.Telescope (not served here): the marker its source generator reads to
// fill a method with the attributed types it finds at compile time.
using System;

namespace dotnetCampus.Telescope
{
    /// <summary>
    /// 标记一个方法，由编译时生成其返回的带特性类型的列表
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class TelescopeExportAttribute : Attribute
    {
        /// <summary>
        /// 是否也收集引用的程序集中的类型
        /// </summary>
        public bool IncludeReferences { get; set; }
    }
}
