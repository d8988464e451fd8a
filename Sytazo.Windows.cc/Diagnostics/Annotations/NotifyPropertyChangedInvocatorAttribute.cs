using System;

namespace Sytazo.Diagnostics.Annotations
{
    /// <summary>
    /// 标记引发 PropertyChanged 的方法，仅作代码分析提示
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class NotifyPropertyChangedInvocatorAttribute : Attribute
    {
    }
}
