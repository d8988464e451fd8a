using System;

namespace Sytazo.Storage
{
    /// <summary>
    /// 标记 <see cref="SaveInfo"/> 的一个属性在文件中的成员名
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class SaveInfoMemberAttribute : Attribute
    {
        public SaveInfoMemberAttribute(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        /// <summary>
        /// 成员名
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 文件中缺少此成员时是否视为损坏
        /// </summary>
        public bool IsRequired { get; set; }

        /// <summary>
        /// 文件中缺少此成员时使用的值
        /// </summary>
        public object DefaultValue { get; set; }

        /// <summary>
        /// 是否只在运行时存在，不写入文件
        /// </summary>
        public bool IsRuntime { get; set; }
    }
}
