using System;

namespace Sytazo.Cli
{
    /// <summary>
    /// 标记一个属性从命令行的 "--名称" 或 "-名称" 选项取值
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class OptionAttribute : Attribute
    {
        public OptionAttribute(string longName)
        {
            LongName = longName;
        }

        /// <summary>
        /// 选项名，不含前面的 "-"，比较时不区分大小写
        /// </summary>
        public string LongName { get; }
    }
}
