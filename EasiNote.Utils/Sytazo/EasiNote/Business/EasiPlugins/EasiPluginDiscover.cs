/*
 * Pairs a memberless installed-plugin provider interface with its memberless implementation.
 */
namespace Sytazo.EasiNote.Business.EasiPlugins
{
    /// <summary>
    /// 发现已安装的插件，启动时登记到容器
    /// </summary>
    public interface IEasiPluginProvider
    {
    }

    public class EasiPluginDiscover : IEasiPluginProvider
    {
    }
}
