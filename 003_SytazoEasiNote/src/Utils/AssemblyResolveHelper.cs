/*
 * Finds assemblies on disk by simple name, in the shape of an AssemblyLoadContext.Resolving
 * handler. The constructor looks for a "runtime" folder beside the application folder and, if it
 * exists, picks a version folder under shared WindowsDesktop and NETCore. OnResolving may first
 * try the application base, depending on the edition. It then tries the WindowsDesktop folder, the
 * NETCore folder and the application base, and loads the first "Name.dll" that exists.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using Sytazo.EasiNote.Customs;

namespace Sytazo.EasiNote.Utils;

internal class AssemblyResolveHelper
{
    private readonly bool _needResolveAssembly;
    private readonly bool _needResolveLowLibVersionAssembly;
    /// <summary>
    /// Keys are compared ordinally with AssemblyName.FullName. An entry skips the runtime-folder
    /// search only for a request whose full name equals it exactly.
    /// </summary>
    private readonly ConcurrentDictionary<string, string> _tryLoadedAssemblyNameSet = new(new[]
        {
            new KeyValuePair<string, string>("EasiNote.UI.resources", string.Empty),
            new KeyValuePair<string, string>("EasiNote.Customs.resources", string.Empty),
            new KeyValuePair<string, string>("EasiNote.CrossUI.resources", string.Empty),
            new KeyValuePair<string, string>("EasiNote.Api.resources", string.Empty),
            new KeyValuePair<string, string>("EasiNote.Resources.resources", string.Empty),
        }, StringComparer.Ordinal);

    public AssemblyResolveHelper()
    {
        // Application base plus "..\runtime", which is a sibling folder named runtime.
        var runtimeFolder = Path.Combine(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, "..", "runtime");
        DotNetRuntimeRootFolderPath = runtimeFolder;

        _needResolveAssembly = Directory.Exists(runtimeFolder);

        if (_needResolveAssembly)
        {
            // Requires shared\Microsoft.WindowsDesktop.App (and, below, Microsoft.NETCore.App) to
            // exist with at least one subfolder. Otherwise GetDirectories or the [0] index throws
            // in the constructor. The first entry returned is used.
            var windowsDesktopFolder =
                Directory.GetDirectories(Path.Combine(DotNetRuntimeRootFolderPath, "shared\\Microsoft.WindowsDesktop.App\\"))[0];
            WindowsDesktopFolder = windowsDesktopFolder;
            var netCoreFolder = Directory.GetDirectories(Path.Combine(DotNetRuntimeRootFolderPath, "shared\\Microsoft.NETCore.App\\"))[0];
            NetCoreFolder = netCoreFolder;
        }
        else
        {
            WindowsDesktopFolder = string.Empty;
            NetCoreFolder = string.Empty;
        }

        // Every edition except CommonVelsatec tries the application base first in OnResolving.
        _needResolveLowLibVersionAssembly = CustomEdition.Current.Name != NameValueEntry.CommonVelsatec;
    }

    public string DotNetRuntimeRootFolderPath { get; }

    string WindowsDesktopFolder { get; }

    string NetCoreFolder { get; }

    public Assembly OnResolving(AssemblyLoadContext context, AssemblyName assemblyName)
    {
        if (_needResolveLowLibVersionAssembly)
        {
            // Editions other than CommonVelsatec try the application directory first, before any
            // runtime folder, and on every call without the duplicate guard.
            if (TryLoadFromFile(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, context,
                    assemblyName, out Assembly applicationBaseAssembly))
            {
                return applicationBaseAssembly;
            }
        }

        if (_needResolveAssembly is false)
        {
            return null;
        }

        // 防止重复加载
        if(_tryLoadedAssemblyNameSet.TryAdd(assemblyName.FullName, string.Empty) is false)
        {
            return null;
        }

        Assembly assembly;
        if (TryLoadFromFile(WindowsDesktopFolder, context, assemblyName, out assembly))
        {
            return assembly;
        }

        if (TryLoadFromFile(NetCoreFolder, context, assemblyName, out assembly))
        {
            return assembly;
        }

        // Last fallback; assembly stays null if the file is not in the application base either.
        TryLoadFromFile(AppDomain.CurrentDomain.SetupInformation.ApplicationBase, context, assemblyName, out assembly);

        return assembly;
    }

    static bool TryLoadFromFile(string assemblyFolder, AssemblyLoadContext context, AssemblyName assemblyName, out Assembly assembly)
    {
        var assemblyPath = Path.Combine(assemblyFolder, assemblyName.Name + ".dll");
        assemblyPath = Path.GetFullPath(assemblyPath);

        if (File.Exists(assemblyPath))
        {
            assembly = context.LoadFromAssemblyPath(assemblyPath);
            return true;
        }

        assembly = null;
        return false;
    }
}
