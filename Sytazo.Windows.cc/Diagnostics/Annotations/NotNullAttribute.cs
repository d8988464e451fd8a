using System;

namespace Sytazo.Diagnostics.Annotations
{
    /// <summary>
    /// 标记值不应为 null，仅作代码分析提示
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class NotNullAttribute : Attribute
    {
    }
}
