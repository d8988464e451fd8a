// Stand-in for dotnetCampus.Telescope (not served here): the contract of the compile-time type
// exporters that the parts' generated __AttributedTypesExport__ classes implement.
using System;

namespace dotnetCampus.Telescope
{
    /// <summary>
    /// 导出一组带 <typeparamref name="TAttribute"/> 特性、可创建为 <typeparamref name="TBaseClassOrInterface"/> 的类型
    /// </summary>
    public interface ICompileTimeAttributedTypesExporter<TBaseClassOrInterface, TAttribute> where TAttribute : Attribute
    {
        AttributedTypeMetadata<TBaseClassOrInterface, TAttribute>[] ExportAttributeTypes();
    }

    /// <summary>
    /// 一个导出的类型：类型、它的特性和创建它的方法
    /// </summary>
    public class AttributedTypeMetadata<TBaseClassOrInterface, TAttribute> where TAttribute : Attribute
    {
        public AttributedTypeMetadata(Type realType, TAttribute attribute, Func<TBaseClassOrInterface> creator)
        {
            RealType = realType;
            Attribute = attribute;
            Creator = creator;
        }

        public Type RealType { get; }

        public TAttribute Attribute { get; }

        public Func<TBaseClassOrInterface> Creator { get; }
    }
}
