/*
 * The empty section makes the indexer's key the whole repository key, such as "Pen.Width". A
 * missing key reads as "", and assigning null removes it. FromFile gives an instance bound to a
 * file-backed repository.
 */
namespace Sytazo.Configurations.Core
{
    /// <summary>
    /// 按完整的键读写配置值，不带节
    /// </summary>
    public class DefaultConfiguration : Configuration
    {
        public DefaultConfiguration() : base(string.Empty)
        {
        }

        /// <summary>
        /// 配置值；不存在时为空字符串
        /// </summary>
        public string this[string key]
        {
            get => GetString(key)?.ToString() ?? string.Empty;
            set => SetValue(value, key);
        }

        public static DefaultConfiguration FromFile(string filePath) =>
            ConfigurationFactory.FromFile(filePath).CreateAppConfigurator().Of<DefaultConfiguration>();
    }
}
