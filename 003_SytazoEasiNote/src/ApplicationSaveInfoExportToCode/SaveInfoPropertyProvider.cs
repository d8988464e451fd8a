/*
 * Wraps one reflected property and decides whether it is a saved member. TryParse must run first:
 * it stores the first SaveInfoMember attribute for the code generator, and returns false when
 * there is none. GetAttributeString copies the property's contract, complex and extension
 * attributes as source text, one per line.
 */
using System;
using System.Linq;
using System.Reflection;
using Sytazo.Storage;

namespace ApplicationSaveInfoExportToCode;

public class SaveInfoPropertyProvider
{
    public SaveInfoPropertyProvider(PropertyInfo property)
    {
        Property = property;
    }

    public PropertyInfo Property { get; set; }

    public bool TryParse()
    {
        var saveInfoMemberAttribute = (from temp in Property.GetCustomAttributes().OfType<SaveInfoMemberAttribute>()
            select temp).FirstOrDefault();
        if (saveInfoMemberAttribute == null)
        {
            return false;
        }

        SaveInfoMemberAttribute = saveInfoMemberAttribute;
        return true;
    }

    public string PropertyName => Property.Name;
    public Type ReturnType => Property.PropertyType;

    public SaveInfoMemberAttribute SaveInfoMemberAttribute { get; set; }

    public string GetAttributeString()
    {
        string attributeCode = "";
        // CustomAttributes lists the attributes applied to this property, and each one renders in
        // attribute syntax with its arguments.
        foreach (var customAttributeData in Property.CustomAttributes.Where(
                     temp => new Type[]
                     {
                         typeof(SaveInfoContractAttribute),
                         typeof(ComplexSaveInfoAttribute),
                         typeof(SaveInfoExtensionAttribute),
                     }.Contains(temp.AttributeType)))
        {
            attributeCode += customAttributeData.ToString() + "\r\n";
        }

        return attributeCode;
    }
}
