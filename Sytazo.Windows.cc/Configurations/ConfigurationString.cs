/*
 * Wraps a string that may be null, so that converting it never yields null: ToString, the
 * conversion from a nullable instance and a default instance all give "".
 */
namespace Sytazo.Configurations
{
    /// <summary>
    /// 配置中的字符串值。配置项不存在时读到的是 null（<c>ConfigurationString?</c>），转为字符串时为 ""
    /// </summary>
    public readonly struct ConfigurationString
    {
        private readonly string _value;

        public ConfigurationString(string value)
        {
            _value = value;
        }

        public override string ToString() => _value ?? string.Empty;

        public static implicit operator ConfigurationString(string value) => new ConfigurationString(value);

        public static implicit operator string(ConfigurationString? value) => value?.ToString() ?? string.Empty;
    }
}
