/*
 * Index counts from zero over the arguments before the first option; an index at or past their
 * count leaves the property unset.
 */
using System;

namespace Sytazo.Cli
{
    /// <summary>
    /// 标记一个属性从命令行第一个选项之前的第 <see cref="Index"/> 个值取值
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ValueAttribute : Attribute
    {
        public ValueAttribute(int index)
        {
            Index = index;
        }

        public int Index { get; }
    }
}
