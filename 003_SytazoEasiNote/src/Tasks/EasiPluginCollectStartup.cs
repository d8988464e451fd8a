/*
 * Startup task ordered between PrepareExtensionStartup and LoadExtensionStartup that passes
 * EasiPluginLoader.PluginFiles to EasiPluginLoader.Collect, so the file list must be filled before
 * it runs.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Extensions;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// 收集插件：加载 PrepareExtension 找到的插件文件，留下有入口的程序集交给 LoadExtension
/// </summary>
[StartupTask(Categories = StartupCategory.AssemblyApi, AfterTasks = "PrepareExtensionStartup", BeforeTasks = "LoadExtensionStartup")]
internal sealed class EasiPluginCollectStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        EasiPluginLoader.Collect(EasiPluginLoader.PluginFiles);
        return CompletedTask;
    }
}
