/*
 * Gives a file-backed repository; its constructor reads the file at once if the file exists.
 */
namespace Sytazo.Configurations.Core
{
    public static class ConfigurationFactory
    {
        /// <summary>
        /// 打开（或在第一次写入时创建）一个配置文件
        /// </summary>
        public static FileConfigurationRepo FromFile(string filePath) => new FileConfigurationRepo(filePath);
    }
}
