/*
 * Pairs a memberless plugin launcher interface with its memberless implementation.
 */
namespace Sytazo.EasiNote.Business.EasiPlugins
{
    /// <summary>
    /// 启动插件，启动时登记到容器
    /// </summary>
    public interface IEasiPluginLauncher
    {
    }

    public class EasiPluginLauncher : IEasiPluginLauncher
    {
    }
}
