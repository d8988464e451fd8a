/*
 * Registers the startup context's configuration in the global container as IAppConfigurator. It
 * runs after ContainerStartup and before Foundation, so foundation tasks can resolve it.
 */
using Sytazo.Composition;
using Sytazo.Configurations;
using Sytazo.EasiNote.Startup.Core;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// 配置初始化
/// 确保基础服务类启动之前启动
/// </summary>
[StartupTask(Categories = StartupCategory.UI,
    AfterTasks = "ContainerStartup",
    BeforeTasks = "Foundation",
    CriticalLevel = StartupCriticalLevel.High)]
internal class ConfigurationStartup : StartupTask
{
    /// <summary>
    /// The factory captures context and reads Configs each time it is invoked, not once at
    /// registration.
    /// </summary>
    protected override Task RunAsync(IStartupContext context)
    {
        // 将配置服务注册到容器
        Container.Current.Set<IAppConfigurator>(() => context.Configs);
        return CompletedTask;
    }
}
