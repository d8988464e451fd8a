/*
 * Gives every startup task one shared view of the program's configuration file: the repository
 * itself, plus an app configurator that the constructor creates from it once.
 */
using System.Threading.Tasks;
using Sytazo.Configurations;
using Sytazo.Configurations.Core;

namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// <see cref="StartupManager"/> 交给每个启动任务的上下文，读写程序的配置文件
    /// </summary>
    public class StartupContext : IStartupContext
    {
        public StartupContext(FileConfigurationRepo configuration)
        {
            Configuration = configuration;
            Configs = configuration.CreateAppConfigurator();
        }

        /// <summary>
        /// 程序的配置文件
        /// </summary>
        public FileConfigurationRepo Configuration { get; }

        public IAppConfigurator Configs { get; }

        /// <summary>
        /// The returned task is already complete; only a null from GetValue falls back to
        /// defaultValue.
        /// </summary>
        public Task<string> ReadCacheAsync(string key, string defaultValue) =>
            Task.FromResult(Configuration.GetValue(key) ?? defaultValue);
    }
}
