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

        /// <summary>
        /// 唯一标识此存储信息的成员名，用于在多次保存之间对应同一对象
        /// </summary>
        public string UniqueIdentifyMemberName { get; set; }

        /// <summary>
        /// 是否只保存子属性的改动
        /// </summary>
        public bool IsSubPropertyDeltaSaveEnabled { get; set; } = true;

        /// <summary>
        /// 存储信息的种类；多态的存储信息在文件中记下具体的契约名
        /// </summary>
        public SaveInfoType SaveInfoType { get; set; }

        /// <summary>
        /// 文件中的具体类型无法解析时改用的类型
        /// </summary>
        public Type FallbackSaveInfoType { get; set; }

        /// <summary>
        /// 是否是无法解析的元素所回退到的元素
        /// </summary>
        public bool IsFallbackElement { get; set; }
    }
}
