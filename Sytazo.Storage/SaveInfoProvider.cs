/*
 * Indexes concrete SaveInfo subclasses that carry their own contract attribute by contract name,
 * giving SaveInfoManager.Create a fallback for names nobody registered. One lock on the type table
 * guards both the set of scanned assemblies and lookups.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Sytazo.Storage
{
    /// <summary>
    /// 从程序集中找出带 <see cref="SaveInfoContractAttribute"/> 的存储信息类型
    /// </summary>
    public static class SaveInfoProvider
    {
        private static readonly HashSet<Assembly> LoadedAssemblies = new HashSet<Assembly>();
        private static readonly Dictionary<string, Type> Types = new Dictionary<string, Type>();

        /// <summary>
        /// 加载 <paramref name="assembly"/> 中的存储信息类型；同一程序集只扫描一次
        /// </summary>
        public static void Load(Assembly assembly)
        {
            lock (Types)
            {
                if (!LoadedAssemblies.Add(assembly))
                {
                    return;
                }

                foreach (var type in assembly.GetTypes())
                {
                    // IsSubclassOf excludes SaveInfo itself, and inheritance is off for the
                    // attribute, so a subclass that relies on its base's contract is skipped.
                    if (!type.IsAbstract && type.IsSubclassOf(typeof(SaveInfo))
                        && type.GetCustomAttribute<SaveInfoContractAttribute>(false) is { } contract)
                    {
                        // A later type with the same contract name silently overwrites the earlier
                        // one, unlike registration in SaveInfoManager.
                        Types[contract.Name] = type;
                    }
                }
            }
        }

        internal static Type FindType(string contractName)
        {
            lock (Types)
            {
                return Types.TryGetValue(contractName, out var type) ? type : null;
            }
        }
    }
}
