using System.Threading.Tasks;
using Sytazo.Configurations;

namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 启动任务运行时可用的信息
    /// </summary>
    public interface IStartupContext
    {
        /// <summary>
        /// 程序的配置
        /// </summary>
        IAppConfigurator Configs { get; }

        /// <summary>
        /// 读取缓存在配置中的值；没有时返回 <paramref name="defaultValue"/>
        /// </summary>
        Task<string> ReadCacheAsync(string key, string defaultValue);
    }
}
