/*
 * Decides whether a reflected type is a save-info type and collects what the generator needs from
 * it. TryParse rejects names on a fixed blacklist, then checks the inheritance chain. On success
 * it records the class's SaveInfoContract attribute, the properties declared on the type itself
 * that carry SaveInfoMember, and every enum reachable from those properties' types. The lists fill
 * only during TryParse, so readers must call it first.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Sytazo.Storage;

namespace ApplicationSaveInfoExportToCode;

public class SaveInfoTypeProvider
{
    private readonly HashSet<string> _blacklist = new HashSet<string>
    {
        "TieTokenItemsControlCharSaveInfo",
    };

    public List<SaveInfoPropertyProvider> SaveInfoPropertyProviderList { get; set; } =
        new List<SaveInfoPropertyProvider>();
    public List<Type> EnumTypeList { get; } = new List<Type>();

    public SaveInfoTypeProvider(Type type)
    {
        Type = type;
    }

    public bool TryParse()
    {
        if (_blacklist.Contains(Type.Name))
        {
            return false;
        }

        if (CheckIsSaveInfo(Type))
        {
            Parse();
            return true;
        }

        return false;
    }

    private bool CheckIsSaveInfo(Type type)
    {
        if (type.IsSubclassOf(typeof(SaveInfo)))
        {
            return true;
        }

        // IsSubclassOf matches only the SaveInfo type this tool references. Walking the base types
        // by full name also accepts types built on another loaded copy of that assembly.
        while (type != null && type != typeof(object))
        {
            if (type.FullName == "Sytazo.Storage.SaveInfo")
            {
                return true;
            }

            type = type.BaseType;
        }

        return false;
    }

    private void Parse()
    {
        ParseClass();
        ParseProperty();
    }

    public Type Type { get; }

    private void ParseProperty()
    {
        foreach (var property in Type.GetProperties())
        {
            var saveInfoPropertyProvider = new SaveInfoPropertyProvider(property);
            // GetProperties also returns inherited public properties; this check keeps only those
            // declared on this type, so each member is generated in its declaring class.
            if (property.DeclaringType == Type)
            {
                if (saveInfoPropertyProvider.TryParse())
                {
                    SaveInfoPropertyProviderList.Add(saveInfoPropertyProvider);
                    RegisterEnum(saveInfoPropertyProvider.ReturnType);
                }
            }
        }
    }

    private void RegisterEnum(Type type)
    {
        // Recurses into generic arguments, so List<Dictionary<string,Mode>> registers Mode. An
        // enum seen again is added again, and its file is written again.
        if (type.IsEnum)
        {
            EnumTypeList.Add(type);
        }
        else if (type.IsGenericType)
        {
            foreach (var genericTypeArgument in type.GetGenericArguments())
            {
                RegisterEnum(genericTypeArgument);
            }
        }
    }

    public SaveInfoContractAttribute SaveInfoContractAttribute { get; set; }

    private void ParseClass()
    {
        // Passing false ignores base classes, so a contract attribute that appears only on a base
        // type is not picked up here.
        foreach (var customAttribute in Type.GetCustomAttributes(false))
        {
            if (customAttribute is SaveInfoContractAttribute temp)
            {
                SaveInfoContractAttribute = temp;
            }
        }
    }
}
