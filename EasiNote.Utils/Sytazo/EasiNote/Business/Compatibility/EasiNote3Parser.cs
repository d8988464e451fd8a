/*
 * Holds the pieces for reading old-format documents: a manager that remembers converter
 * assemblies, a parser bound to that manager, and a one-time, replaceable initializer that builds
 * them when first needed.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Sytazo.Storage;

namespace Sytazo.EasiNote.Business.Compatibility
{
    /// <summary>
    /// 历史版本的存储信息转换器所在的程序集
    /// </summary>
    public class SaveInfoConverterManager
    {
        private readonly List<Assembly> _assemblies = new List<Assembly>();

        /// <summary>
        /// 加载 <paramref name="assembly"/> 中的转换器；同一程序集只加载一次
        /// </summary>
        public void Load(Assembly assembly)
        {
            // List.Contains compares assemblies with Equals, so loading the same assembly twice
            // keeps a single entry.
            if (!_assemblies.Contains(assembly))
            {
                _assemblies.Add(assembly);
            }
        }
    }

    /// <summary>
    /// 历史版本（enb 1.0）文档的解析器，经转换器转为当前的存储信息
    /// </summary>
    public class EasiNote3Parser : ISaveInfoParser
    {
        public EasiNote3Parser(SaveInfoConverterManager converterManager)
        {
            ConverterManager = converterManager;
        }

        public SaveInfoConverterManager ConverterManager { get; }
    }

    /// <summary>
    /// 历史版本解析器的延迟设置：只在打开旧版文档时才构建转换器和解析器
    /// </summary>
    public static class EasiNote3ParserInitializer
    {
        /// <summary>
        /// The default runs nothing, so calling EnsureInitialized before SetInitializer has no
        /// effect.
        /// </summary>
        private static Lazy<bool> _initializer = new Lazy<bool>(() => false);

        /// <summary>
        /// 设置构建历史版本解析器的方法
        /// </summary>
        public static void SetInitializer(Action initializer) => _initializer = new Lazy<bool>(() =>
        {
            // Lazy runs this once, even with concurrent callers. If it throws, the exception is
            // cached and rethrown by each later EnsureInitialized. A later SetInitializer replaces
            // the Lazy, so its action runs again.
            initializer();
            return true;
        });

        /// <summary>
        /// 构建历史版本的解析器；只执行一次
        /// </summary>
        public static void EnsureInitialized() => _ = _initializer.Value;
    }
}
