/*
 * Renders one parsed save-info type as C# source text. Serialize stores the provider first, then
 * builds the class-level attribute lines and a class body. The body has one auto-property per
 * saved member, each preceded by a rebuilt SaveInfoMember attribute and any copied storage
 * attributes. InToNamespaceText and AddBracket are public static, so the enum generator wraps its
 * output the same way. That wrapping adds the using text, an optional namespace block, and an #if
 * !NETFRAMEWORK guard for types that come from WPF or WinForms assemblies.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using Sytazo.Storage;

namespace ApplicationSaveInfoExportToCode;

public class CsharpCodeProvider
{
    /// <summary>
    /// Reads through SaveInfoTypeProvider, so it works only after Serialize has set that property.
    /// </summary>
    public Type Type => SaveInfoTypeProvider.Type;
    public SaveInfoTypeProvider SaveInfoTypeProvider { get; set; }

    public string Serialize(SaveInfoTypeProvider saveInfoTypeProvider)
    {
        SaveInfoTypeProvider = saveInfoTypeProvider;
        var usingText = @"using Sytazo.Storage;
using Sytazo.Storage.Standard;
";

        var classAttributeCode = GetClassAttributeCode();

        string classCode = GetClassCode();
        // Example: for a type N.Foo the result is the two using lines, then "namespace N", then
        // braces around the attribute lines and the class.
        return InToNamespaceText(classAttributeCode + "\r\n" + classCode, Type, usingText);
    }

    private static bool IsSystemType(Type type)
    {
        // These are compared with module file names, so a type counts as a UI-framework type only
        // when a module of its assembly has one of these exact names.
        string[] systemAssembly = {
            "PresentationCore.dll",
            "PresentationFramework.dll",
            "PresentationUI.dll",
            "WindowsBase.dll",
            "System.Windows.dll",
            "System.Windows.Forms.dll"
        };
        foreach (var module in type.Assembly.Modules)
        {
            if (systemAssembly.Contains(module.Name))
            {
                return true;
            }
        }

        return false;
    }

    private static string InToNotNetFramework(string text)
    {
        return "#if !NETFRAMEWORK\r\n" + text + "\r\n#endif";
    }

    /// <summary>
    /// The guard is applied before the namespace wrapper. The #if therefore sits inside the
    /// namespace braces, and the using lines and namespace declaration stay outside it. A type with
    /// no namespace gets its text appended right after the using text, with no braces.
    /// </summary>
    public static string InToNamespaceText(string text, Type type, string usingText)
    {
        if (IsSystemType(type))
        {
            text = InToNotNetFramework(text);
        }

        var @namespace = usingText;

        if (string.IsNullOrEmpty(type.Namespace))
        {
            return @namespace + text;
        }
        else
        {
            var typeNamespace = NamespaceConvert(type.Namespace);
            return @namespace + "namespace " + typeNamespace + "\r\n" + AddBracket(text);
        }
    }

    /// <summary>
    /// Returns the namespace unchanged; every namespace written into generated code passes through
    /// here.
    /// </summary>
    public static string NamespaceConvert(string typeNamespace)
    {
        return typeNamespace;
    }

    public static string AddBracket(string text)
    {
        return "{\r\n" + text + "\r\n}";
    }

    private string GetClassCode()
    {
        var name = Type.Name;

        // The base class is written by its full name, so the generated class keeps the same
        // inheritance without extra using lines.
        var baseType = Type.BaseType.FullName;
        // Of the class modifiers, only abstract is carried over from the source type.
        var classNameStr = $"public{(Type.IsAbstract ? " abstract" : "")} class {name} : {baseType}";

        var propertyCode = GetPropertyCode();

        return classNameStr + $@"
{{
{propertyCode}
}}";
    }

    private string GetPropertyCode()
    {
        var defineCodeList = new StringBuilder();
        // The list holds only properties declared on this type that carry SaveInfoMember, so
        // inherited members are left to the base type.
        foreach (var saveInfoPropertyProvider in SaveInfoTypeProvider.SaveInfoPropertyProviderList)
        {
            var saveInfoMemberAttribute = saveInfoPropertyProvider.SaveInfoMemberAttribute;

            var defaultValue = saveInfoMemberAttribute.DefaultValue;
            // Stays empty when the attribute has no default, so nothing is added to the
            // attribute's argument list.
            var defaultValueCode = "";
            // String defaults, names and descriptions are escaped into C# string literals.
            if (defaultValue != null)
            {
                if (defaultValue is string)
                {
                    defaultValueCode = $@", DefaultValue = ""{Escape((string)defaultValue)}""";
                }
                else if (defaultValue is bool)
                {
                    // bool.ToString gives "True" or "False", which is lower-cased to the C#
                    // keywords true and false.
                    defaultValueCode = $@", DefaultValue = " + defaultValue.ToString().ToLower();
                }
                else
                {
                    var type = defaultValue.GetType();

                    if (type.IsEnum)
                    {
                        // Enum defaults are written as a qualified member; for example, value Dark
                        // of enum N.Mode becomes DefaultValue = N.Mode.Dark.
                        defaultValueCode = $@", DefaultValue = {ConvertPropertyReturnType(type)}.{defaultValue}";
                    }
                    else
                    {
                        // Any other value is written through its ToString text; for example, an
                        // int 5 gives DefaultValue = 5.
                        defaultValueCode = $@", DefaultValue = {defaultValue}";
                    }
                }
            }

            // The default-value fragment starts with its own comma, so it is appended right after
            // Description. When the fragment is empty, the attribute ends with a space before the
            // closing parenthesis.
            var attributeCodeLine =
                $@"[SaveInfoMember(""{Escape(saveInfoMemberAttribute.Name)}"", IsRuntime = {saveInfoMemberAttribute.IsRuntime.ToString().ToLower()}, Description = ""{Escape(saveInfoMemberAttribute.Description)}"" {defaultValueCode})]";
            defineCodeList.AppendLine(attributeCodeLine);
            // Adds the property's contract, complex and extension attributes as text; when there
            // are none, this appends a blank line.
            defineCodeList.AppendLine(saveInfoPropertyProvider.GetAttributeString());

            var returnType = ConvertPropertyReturnType(saveInfoPropertyProvider.ReturnType);

            // Repeats abstract, override or virtual so the generated property matches the source
            // property's place in the class hierarchy.
            var @override = GetOverride(saveInfoPropertyProvider.Property);

            defineCodeList.AppendLine($"public{@override} {returnType} {saveInfoPropertyProvider.Property.Name} " +
                                      "{ get; set; }");
        }

        return defineCodeList.ToString();
    }

    private string GetOverride(PropertyInfo property)
    {
        // GetGetMethod without arguments returns only a public getter; the setter is used when no
        // public getter exists.
        var method = property.GetGetMethod() ?? property.GetSetMethod();
        // The order matters: an abstract method is also virtual, and an override is virtual too,
        // so abstract is tested first, then override, then virtual. GetBaseDefinition returns a
        // different method only when this one overrides a base declaration.
        if (method!=null&&method.IsAbstract)
        {
            return " abstract";
        }

        if (method != null && method.GetBaseDefinition() != method)
        {
            return " override";
        }

        if (method != null && method.IsVirtual)
        {
            return " virtual";
        }

        return string.Empty;
    }

    private string ConvertPropertyReturnType(Type returnType)
    {
        if (returnType.IsGenericType)
        {
            var fullName = returnType.FullName;
            // Example: Dictionary<string,Mode> has a FullName of
            // System.Collections.Generic.Dictionary`2[[...]]. The text before the backtick, plus
            // the arguments converted recursively, gives
            // System.Collections.Generic.Dictionary<System.String,N.Mode>.
            int i = fullName.IndexOf('`');
            return fullName.Substring(0, i) + "<" +
                   string.Join(",", returnType.GenericTypeArguments.Select(ConvertPropertyReturnType)) + ">";
        }
        else
        {
            return FixNamespace(returnType);
        }
    }

    private static string FixNamespace(Type returnType)
    {
        // Non-generic types are written as Namespace.Name, for example System.Int32, which
        // compiles without relying on using lines.
        var name = returnType.Name;
        return NamespaceConvert(returnType.Namespace) + "." + name;
    }

    private string GetClassAttributeCode()
    {
        string attributeCode = "";
        // Only SaveInfoExtension attributes on the class are copied. CustomAttributeData.ToString
        // already gives them in bracketed attribute syntax with their arguments.
        foreach (var customAttributeData in Type.CustomAttributes.Where(
                     temp => new Type[]
                     {
                         typeof(SaveInfoExtensionAttribute),
                     }.Contains(temp.AttributeType)))
        {
            attributeCode += customAttributeData.ToString() + "\r\n";
        }

        var saveInfoContractAttribute = SaveInfoTypeProvider.SaveInfoContractAttribute;
        // Without a SaveInfoContract attribute, the class gets only the copied extension
        // attributes.
        if (saveInfoContractAttribute == null) return attributeCode;

        return attributeCode +
               $@"[SaveInfoContract(""{Escape(saveInfoContractAttribute.Name)}"", Description = ""{Escape(saveInfoContractAttribute.Description)}"")]";
    }

    /// <summary>
    /// Escapes a text for the inside of a C# string literal: quotes, backslashes and line breaks.
    /// </summary>
    private static string Escape(string text) => text == null ? null : string.Concat(text.Select(c => c switch
    {
        '"' => "\\\"",
        '\\' => "\\\\",
        '\r' => "\\r",
        '\n' => "\\n",
        '\u0085' or '\u2028' or '\u2029' => $"\\u{(int)c:X4}",
        _ => c.ToString(),
    }));
}
