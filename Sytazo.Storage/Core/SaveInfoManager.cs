/*
 * Maps contract names to a type, its contract and a factory, so readers can create an empty save
 * info from a name found in a file. Registration and lookup share one lock on the table. Create
 * prefers registered factories and falls back to types indexed by SaveInfoProvider, which it
 * builds through their parameterless constructor.
 */
using System;
using System.Collections.Generic;

namespace Sytazo.Storage.Core
{
    /// <summary>
    /// 存储信息的登记表：契约名对应类型、契约和创建方法。读文件时按文件中的契约名创建空的存储信息再填入
    /// </summary>
    public class SaveInfoManager
    {
        private readonly Dictionary<string, (Type Type, SaveInfoContractAttribute Contract, Func<SaveInfo> Creator)> _creators =
            new Dictionary<string, (Type, SaveInfoContractAttribute, Func<SaveInfo>)>();

        /// <summary>
        /// 登记 <paramref name="type"/> 的契约和创建方法。同一契约名不能登记给两个类型，否则文件中的数据无法对应回唯一的类型
        /// </summary>
        public void RegisterSaveInfoCreator(Type type, SaveInfoContractAttribute attribute, Func<SaveInfo> creator)
        {
            lock (_creators)
            {
                // Registering the same type again under its name is allowed and replaces the
                // contract and factory; only a different type under a taken name throws.
                if (_creators.TryGetValue(attribute.Name, out var registered) && registered.Type != type)
                {
                    throw new ArgumentException(
                        $"契约名 {attribute.Name} 已登记给 {registered.Type.FullName}，不能再登记给 {type.FullName}");
                }

                _creators[attribute.Name] = (type, attribute, creator);
            }
        }

        /// <summary>
        /// 按契约名创建空的存储信息：先用登记的创建方法，再用 <see cref="SaveInfoProvider"/> 加载的程序集中的类型；都没有时为 null
        /// </summary>
        public SaveInfo Create(string contractName)
        {
            lock (_creators)
            {
                if (_creators.TryGetValue(contractName, out var registered))
                {
                    return registered.Creator();
                }
            }

            // Runs after the lock is released; if neither source knows the name, the result is
            // null.
            var type = SaveInfoProvider.FindType(contractName);
            return type == null ? null : (SaveInfo)Activator.CreateInstance(type);
        }
    }
}
