/*
 * Stores arbitrary values as JSON text through the base string accessors, under the same section
 * and property-name keys. Reading deserializes with System.Text.Json and yields default when the
 * key is missing; text that is not valid JSON for T makes Deserialize throw. Writing null removes
 * the key.
 */
using System.Runtime.CompilerServices;
using System.Text.Json;

namespace Sytazo.Configurations
{
    /// <summary>
    /// 值为 JSON 文本的配置项，可存放任意可序列化的值
    /// </summary>
    public abstract class ComplexConfiguration : Configuration
    {
        protected ComplexConfiguration()
        {
        }

        /// <summary>
        /// A null section falls back to the type name minus the "Configuration" suffix, as in the
        /// base constructor.
        /// </summary>
        protected ComplexConfiguration(string section) : base(section)
        {
        }

        /// <summary>
        /// 读取配置值；不存在时为 default
        /// </summary>
        protected T? GetJsonValue<T>([CallerMemberName] string key = "") =>
            GetString(key) is { } value ? JsonSerializer.Deserialize<T>(value.ToString()) : default;

        /// <summary>
        /// 设置配置值；null 删除该配置项
        /// </summary>
        protected void SetJsonValue<T>(T value, [CallerMemberName] string key = "") =>
            SetValue(value is null ? (string?) null : JsonSerializer.Serialize(value), key);
    }
}
