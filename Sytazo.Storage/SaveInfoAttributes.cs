using System;

namespace Sytazo.Storage
{
    /// <summary>
    /// 标记一个属性的值是复杂的存储信息，按其自身的契约读写
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class ComplexSaveInfoAttribute : Attribute
    {
    }

    /// <summary>
    /// 标记一个存储信息是附加在其它存储信息上的扩展
    /// </summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Property)]
    public sealed class SaveInfoExtensionAttribute : Attribute
    {
    }
}
