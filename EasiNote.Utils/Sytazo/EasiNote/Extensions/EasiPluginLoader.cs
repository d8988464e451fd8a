/*
 * Loads plugin assemblies in three steps the caller runs in order. Prepare resolves configured
 * names to existing full paths. Collect loads each file and keeps those that define the entry
 * type. Load instantiates that type and calls its parameterless Run. Each step stores its result
 * in a static property as well as returning it, so a later step can read PluginFiles or
 * PluginAssemblies. Failures are logged and skipped, not allowed to stop the remaining plugins.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Sytazo.Configurations;
using Sytazo.IO;

namespace Sytazo.EasiNote.Extensions
{
    /// <summary>
    /// 加载插件程序集（014 的扩展服务、010 的 Web 工具……）并运行它们的 <see cref="ProviderTypeName"/>：
    /// 准备（配置的文件）→ 收集（含入口类型的程序集）→ 加载（运行入口）
    /// </summary>
    public static class EasiPluginLoader
    {
        /// <summary>
        /// 插件程序集的入口类型，有一个实例方法 Run()
        /// </summary>
        public const string ProviderTypeName = "Sytazo.EasiNote.Extensions.AssemblyProvider";

        /// <summary>
        /// 没有配置 "Extension.PluginAssemblies" 时加载的插件文件（相对于程序所在的文件夹）
        /// </summary>
        public const string DefaultPluginAssemblies = "Sytazo.dll;Sytazo.EasiPlugins.dll";

        /// <summary>
        /// 准备好的插件文件
        /// </summary>
        public static IReadOnlyList<string> PluginFiles { get; private set; } = Array.Empty<string>();

        /// <summary>
        /// 收集到的插件程序集
        /// </summary>
        public static IReadOnlyList<Assembly> PluginAssemblies { get; private set; } = Array.Empty<Assembly>();

        /// <summary>
        /// 按配置 "Extension.PluginAssemblies"（以 ";" 分隔，相对路径相对于程序所在的文件夹）找到存在的插件文件
        /// </summary>
        public static IReadOnlyList<string> Prepare(IAppConfigurator configs)
        {
            // A null or empty configured value falls back to the default list; only a non-empty
            // string is used.
            var list = configs.Default["Extension.PluginAssemblies"] is { Length: > 0 } configured ? configured : DefaultPluginAssemblies;
            // Example: "a.dll; ;A.DLL" gives two entries resolved against the base folder; missing
            // files are then dropped and case-insensitive duplicates removed, leaving one path if
            // a.dll exists.
            PluginFiles = list.Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .Select(file => Path.GetFullPath(file, AppContext.BaseDirectory))
                .Where(File.Exists)
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .ToList();
            return PluginFiles;
        }

        /// <summary>
        /// 加载 <paramref name="files"/>，留下有入口类型的程序集；加载失败的文件记录后跳过
        /// </summary>
        public static IReadOnlyList<Assembly> Collect(IEnumerable<string> files)
        {
            var assemblies = new List<Assembly>();
            foreach (var file in files)
            {
                try
                {
                    var assembly = Assembly.LoadFrom(file);
                    // Assemblies without the entry type stay loaded but are left out of the
                    // result.
                    if (assembly.GetType(ProviderTypeName) != null)
                    {
                        assemblies.Add(assembly);
                    }
                }
                catch (Exception e) when (e is IOException or BadImageFormatException)
                {
                    // Only IO and bad-image errors are caught here; others propagate and abort the
                    // whole collection.
                    Log.Warn($"[Plugin] {file} is not loaded.", e);
                }
            }

            PluginAssemblies = assemblies;
            return assemblies;
        }

        /// <summary>
        /// 运行每个插件程序集的入口；一个插件失败时记录后运行下一个
        /// </summary>
        public static void Load(IEnumerable<Assembly> assemblies)
        {
            foreach (var assembly in assemblies)
            {
                try
                {
                    // Throws if the entry type lacks a public parameterless constructor or a
                    // parameterless Run; the catch below logs that and moves on.
                    var provider = Activator.CreateInstance(assembly.GetType(ProviderTypeName, true)!);
                    provider!.GetType().GetMethod("Run", Type.EmptyTypes)!.Invoke(provider, null);
                    Log.Info($"[Plugin] {assembly.GetName().Name} runs.");
                }
                catch (Exception e)
                {
                    Log.Error($"[Plugin] {assembly.GetName().Name} failed to run.", e);
                }
            }
        }
    }
}
