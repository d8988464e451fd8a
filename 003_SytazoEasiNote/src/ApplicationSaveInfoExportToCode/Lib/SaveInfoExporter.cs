/*
 * Runs the whole export, from a folder of binaries to an output folder of generated sources plus a
 * project file. First it installs an AssemblyResolve handler that looks for a missing dependency
 * as a .dll, then as an .exe, in the assembly folder. Next it loads every .dll under that folder
 * into the current AppDomain. Finally it scans every loaded assembly, including those already in
 * the process, and exports the ones that have not opted out. The handler is attached first because
 * loading assemblies and reading their types triggers dependency resolution.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Sytazo;

namespace ApplicationSaveInfoExportToCode.Lib;

public static class SaveInfoExporter
{
    public static void ExportToCode(DirectoryInfo assemblyFolder, DirectoryInfo saveInfoCodeOutputFolder)
    {
        Console.WriteLine($"程序集文件夹 {assemblyFolder}");
        Console.WriteLine("输出文件夹 " + saveInfoCodeOutputFolder.FullName);
        AppDomain.CurrentDomain.AssemblyResolve += (sender, args) =>
        {
            // Only the simple name before the first comma is used, so version, culture and key are
            // ignored; for example, "Foo, Version=…" looks for Foo.dll, then Foo.exe. A file that
            // fails to load falls through, and returning null lets the runtime report the failure.
            string assemblyNameString = args.Name.Split(',').FirstOrDefault();
            string dllAssemblyName = assemblyNameString + ".dll";
            string exeAssemblyName = assemblyNameString + ".exe";
            string dllAssemblyPath = Path.Combine(assemblyFolder.FullName, dllAssemblyName);
            if (File.Exists(dllAssemblyPath))
            {
                try
                {
                    return Assembly.LoadFile(dllAssemblyPath);
                }
                catch (Exception)
                {
                    // ignore
                }
            }

            string exeAssemblyPath = Path.Combine(assemblyFolder.FullName, exeAssemblyName);
            if (File.Exists(exeAssemblyPath))
            {
                try
                {
                    return Assembly.LoadFile(exeAssemblyPath);
                }
                catch (Exception)
                {
                    // ignore
                }
            }

            return null;
        };

        foreach (var filePath in GetAllFile(assemblyFolder))
        {
            try
            {
                // Load failures are only printed, and a file that is not a .NET assembly is
                // reported by name through BadImageFormatException.
                Assembly.LoadFile(filePath);
            }
            catch (BadImageFormatException)
            {
                Console.WriteLine(Path.GetFileName(filePath) + " 不是 .NET 库");
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
            }
        }

        // This scans every assembly in the domain, not only those from the folder. Assemblies
        // without save-info types produce no files.
        foreach (var assembly in AppDomain.CurrentDomain.GetAssemblies())
        {
            Console.WriteLine("开始扫描 " + assembly.FullName);

            if (CanExportSaveInfo(assembly))
            {
                new AssemblySaveInfoProvider()
                {
                    CodeFolder = saveInfoCodeOutputFolder
                }.TryWriteAssemblyToCode(assembly);
            }
        }

        // The project file takes the output folder's name; for example, an output folder named Out
        // gets Out/Out.csproj.
        WriteCsproj(saveInfoCodeOutputFolder.Name, saveInfoCodeOutputFolder);
    }

    private static bool CanExportSaveInfo(Assembly assembly)
    {
        try
        {
            // Export is on by default. Only an AssemblyInfo entry with key CanExportSaveInfo and
            // exactly the value "False" turns it off. Any failure while reading attributes leaves
            // export on.
            foreach (var attribute in assembly.GetCustomAttributes(typeof(AssemblyInfoAttribute)).OfType<AssemblyInfoAttribute>())
            {
                if (attribute.Key == "CanExportSaveInfo" && attribute.Value == "False")
                {
                    return false;
                }
            }
        }
        catch (Exception)
        {
            //ignore
        }
        return true;
    }

    private static IEnumerable<string> GetAllFile(DirectoryInfo assemblyFolder)
    {
        // Subfolders are searched too. .exe files are reached only through the resolve handler.
        foreach (var filePath in Directory.GetFiles(assemblyFolder.FullName, "*.dll", SearchOption.AllDirectories))
        {
            yield return filePath;
        }
    }

    private static void WriteCsproj(string csprojName, DirectoryInfo codeDirectory)
    {
        string csprojPath = Path.Combine(codeDirectory.FullName, csprojName + ".csproj");
        var text = $@"<Project Sdk=""Microsoft.NET.Sdk"">

  <PropertyGroup>
    <OutputType>Library</OutputType>
    <TargetFrameworks>net45;netstandard2.0</TargetFrameworks>
  </PropertyGroup>
  <ItemGroup>
      <PackageReference Include=""Sytazo.Storage"" Version=""3.0.0-alpha06""  PrivateAssets=""all""/>
  </ItemGroup>
</Project>
";
        File.WriteAllText(csprojPath, text);
    }
}
