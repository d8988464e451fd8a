/*
 * Two startup tasks around the plugin loader: one runs Prepare after Foundation, and the other
 * runs Load after EasiPluginCollectStartup and before UI, so collection falls in between.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Extensions
{
    /// <summary>
    /// 准备插件：按配置找到插件文件（其后 EasiPluginCollect 收集，LoadExtension 加载）
    /// </summary>
    [StartupTask(Categories = StartupCategory.AssemblyApi, AfterTasks = "Foundation", BeforeTasks = "EasiPluginCollectStartup")]
    public sealed class PrepareExtensionStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // The returned list is ignored; EasiPluginLoader.PluginFiles keeps it.
            EasiPluginLoader.Prepare(context.Configs);
            return CompletedTask;
        }
    }

    /// <summary>
    /// 加载插件：运行收集到的每个插件程序集的入口
    /// </summary>
    [StartupTask(Categories = StartupCategory.AssemblyApi, AfterTasks = "EasiPluginCollectStartup", BeforeTasks = "UI")]
    public sealed class LoadExtensionStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // Uses whatever Collect last stored; if collection never ran, the list is empty and
            // nothing loads.
            EasiPluginLoader.Load(EasiPluginLoader.PluginAssemblies);
            return CompletedTask;
        }
    }
}
