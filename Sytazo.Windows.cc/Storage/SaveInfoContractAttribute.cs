using System;

namespace Sytazo.Storage
{
    /// <summary>
    /// 标记一个 <see cref="SaveInfo"/> 类型在文件中的契约名。契约名而不是类型名把存储的数据对应回类型
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = false)]
    public sealed class SaveInfoContractAttribute : Attribute
    {
        public SaveInfoContractAttribute(string name)
        {
            Name = name ?? throw new ArgumentNullException(nameof(name));
        }

        /// <summary>
        /// 契约名
        /// </summary>
        public string Name { get; }

        /// <summary>
        /// 说明
        /// </summary>
        public string Description { get; set; }
    }
}
