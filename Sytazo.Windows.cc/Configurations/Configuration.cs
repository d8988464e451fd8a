/*
 * Base for typed settings whose properties call these helpers. CallerMemberName makes each
 * property's own name the key, and GetFullKey prefixes the section. Every value is kept as a
 * string in Repo, which is replaced when the object comes from an IAppConfigurator, so several
 * objects can share one store. Numbers are written and read with the invariant culture, so a file
 * reads the same in any locale, and a missing or unparsable value reads as null instead of
 * throwing.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using Sytazo.Configurations.Core;

namespace Sytazo.Configurations
{
    /// <summary>
    /// 一组强类型的配置项。配置项的键为 "节.属性名"；节默认为类型名去掉 "Configuration" 后缀，为空时键就是属性名
    /// </summary>
    public abstract class Configuration
    {
        private readonly string _section;

        /// <summary>
        /// Passes null so that the section comes from the type name.
        /// </summary>
        protected Configuration() : this(null)
        {
        }

        protected Configuration(string section)
        {
            // Example: PenConfiguration gets the section "Pen", so its Width property uses the key
            // "Pen.Width". Passing "" keeps keys unprefixed, and a type whose name does not end in
            // the suffix keeps its whole name.
            _section = section ?? RemoveSuffix(GetType().Name, nameof(Configuration));
        }

        /// <summary>
        /// 存放配置值的仓库；由 <see cref="IAppConfigurator.Of{T}"/> 设置，未设置时只存在内存中
        /// </summary>
        internal ConfigurationRepo Repo { get; set; } = new ConfigurationRepo();

        /// <summary>
        /// A stored empty string still counts as present and yields a non-null ConfigurationString.
        /// </summary>
        protected ConfigurationString? GetString([CallerMemberName] string key = "") =>
            Repo.GetValue(GetFullKey(key)) is { } value ? new ConfigurationString(value) : (ConfigurationString?) null;

        /// <summary>
        /// bool.TryParse ignores case, so "true" and "True" both read as true; "1" reads as null.
        /// </summary>
        protected bool? GetBoolean([CallerMemberName] string key = "") =>
            bool.TryParse(Repo.GetValue(GetFullKey(key)), out var value) ? value : null;

        /// <summary>
        /// Decimals such as "1.5" and values outside the int range read as null.
        /// </summary>
        protected int? GetInt32([CallerMemberName] string key = "") =>
            int.TryParse(Repo.GetValue(GetFullKey(key)), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : null;

        protected double? GetDouble([CallerMemberName] string key = "") =>
            double.TryParse(Repo.GetValue(GetFullKey(key)), NumberStyles.Float, CultureInfo.InvariantCulture, out var value) ? value : null;

        /// <summary>
        /// 设置配置值；null 删除该配置项
        /// </summary>
        protected void SetValue(string value, [CallerMemberName] string key = "") => Repo.SetValue(GetFullKey(key), value);

        /// <summary>
        /// Writes "True" or "False", which GetBoolean reads back; null removes the key.
        /// </summary>
        protected void SetValue(bool? value, [CallerMemberName] string key = "") => SetValue(value?.ToString(), key);

        protected void SetValue(int? value, [CallerMemberName] string key = "") =>
            SetValue(value?.ToString(CultureInfo.InvariantCulture), key);

        protected void SetValue(double? value, [CallerMemberName] string key = "") =>
            SetValue(value?.ToString(CultureInfo.InvariantCulture), key);

        /// <summary>
        /// An empty section leaves the key unchanged.
        /// </summary>
        private string GetFullKey(string key) => _section.Length == 0 ? key : _section + "." + key;

        /// <summary>
        /// Matching is ordinal and case-sensitive, and a name equal to the suffix is kept whole.
        /// </summary>
        private static string RemoveSuffix(string name, string suffix) =>
            name.Length > suffix.Length && name.EndsWith(suffix, StringComparison.Ordinal) ? name.Substring(0, name.Length - suffix.Length) : name;
    }
}
