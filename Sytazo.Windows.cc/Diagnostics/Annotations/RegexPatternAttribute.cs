using System;

namespace Sytazo.Diagnostics.Annotations
{
    /// <summary>
    /// 标记参数为正则表达式，供代码分析工具检查
    /// </summary>
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.Property | AttributeTargets.Field)]
    public sealed class RegexPatternAttribute : Attribute
    {
    }
}
