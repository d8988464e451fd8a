/*
 * Renders an enum type as a C# enum declaration with its underlying type and each member's numeric
 * value. The result is wrapped by CsharpCodeProvider's namespace and framework-guard helpers, with
 * no using lines. A NotSupportedException yields an empty string, which the caller still writes to
 * a file.
 */
using System;
using System.Text;
using Sytazo.Storage;

namespace ApplicationSaveInfoExportToCode;

public class EnumCsharpCodeProvider
{
    public string Serialize(Type type)
    {
        try
        {
            var classNameStr = $"public enum {type.Name} : {type.GetEnumUnderlyingType().FullName}\r\n";

            var stringBuilder = new StringBuilder();

            var enumValues = type.GetEnumValues();
            var enumNames = type.GetEnumNames();

            if (enumValues.Length == enumNames.Length)
            {
                for (int i = 0; i < enumValues.Length; i++)
                {
                    var enumValue = enumValues.GetValue(i);
                    // ChangeType turns the boxed enum value into its underlying number; for
                    // example, Mode.Dark backed by int 2 prints "Dark = 2,". A comma after the
                    // last member is legal C#.
                    stringBuilder.AppendLine($"{enumNames[i]} = {Convert.ChangeType(enumValue, type.GetEnumUnderlyingType())},");
                }
            }

            classNameStr += CsharpCodeProvider.AddBracket(stringBuilder.ToString());

            return CsharpCodeProvider.InToNamespaceText(classNameStr, type, "");
        } //枚举类型获取失败的报错
        catch (NotSupportedException)
        {
            return string.Empty;
        }
        }
}
