/*
 * Declared with AllowMultiple, so one assembly may carry several key-value pairs. The attribute
 * only stores both strings as given and leaves their meaning to whoever reads them.
 */
using System;

namespace Sytazo
{
    /// <summary>
    /// 程序集的一项键值说明，例如 ("CanExportSaveInfo", "False") 让导出工具跳过此程序集的存储信息
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string key, string value)
        {
            Key = key;
            Value = value;
        }

        public string Key { get; }

        public string Value { get; }
    }
}
