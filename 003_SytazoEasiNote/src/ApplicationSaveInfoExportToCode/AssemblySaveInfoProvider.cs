/*
 * Turns one loaded assembly into generated C# source files. Each type goes to a
 * SaveInfoTypeProvider, and only types that parse as save-info types continue. For those,
 * CsharpCodeProvider renders the class into a file in CodeFolder, and EnumCsharpCodeProvider
 * renders each enum found in the class's properties into its own file. Files are named after the
 * type's full name, so writing the same type again replaces the earlier file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Sytazo.Storage;
using ReflectionTypeLoadException = System.Reflection.ReflectionTypeLoadException;

namespace ApplicationSaveInfoExportToCode;

public class AssemblySaveInfoProvider
{

    public bool TryWriteAssemblyToCode(Assembly assembly)
    {
        try
        {
            // The storage library's own assembly is skipped and reported as not written. The
            // trailing comma in the match means only an assembly whose simple name is exactly that
            // is skipped, not one whose name merely starts with it.
            if (assembly.FullName.Contains("Sytazo.Storage,")) return false;

            foreach (var type in assembly.GetTypes())
            {
                var saveInfoTypeProvider = new SaveInfoTypeProvider(type);
                if (saveInfoTypeProvider.TryParse())
                {
                    var csharpCodeProvider = new CsharpCodeProvider();
                    string code = csharpCodeProvider.Serialize(saveInfoTypeProvider);
                    WriteText(type, code);
                    SerializeEnum(saveInfoTypeProvider.EnumTypeList);
                }
            }
        }
        catch (ReflectionTypeLoadException e)
        {
            System.Console.WriteLine(e);
            // GetTypes fails as a whole when any one type cannot load. The loader exceptions may
            // contain null entries, so they are printed with ?. and joined with blank lines to
            // show each cause in the console.
            var aggregateException = string.Join("\r\n\r\n",
                e.LoaderExceptions.Select(loaderException => loaderException?.ToString()));
            System.Console.WriteLine(aggregateException);
            return false;
        }

        return true;
    }

    private void SerializeEnum(List<Type> enumTypeList)
    {
        foreach (var type in enumTypeList)
        {
            var enumCsharpCodeProvider = new EnumCsharpCodeProvider();
            string code = enumCsharpCodeProvider.Serialize(type);
            WriteText(type, code);
        }
    }

    private void WriteText(Type type, string text)
    {
        var directory = CodeFolder;
        // CreateDirectory does nothing when the folder already exists, so it can run before every
        // file.
        Directory.CreateDirectory(directory.FullName);
        File.WriteAllText(Path.Combine(directory.FullName, type.FullName + ".cs"), text);
    }

    /// <summary>
    /// The default path is relative, so it resolves against the process's current directory.
    /// </summary>
    public DirectoryInfo CodeFolder { get; set; } = new DirectoryInfo("Code");
}
