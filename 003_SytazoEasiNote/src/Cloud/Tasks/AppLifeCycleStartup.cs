/*
 * Creates the cloud's AppLifeCycle and registers it in the container after ContainerStartup.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// 创建 Cloud 的生命周期并登记到容器：<see cref="App"/> 等这个任务完成后取它开始启动，LaunchStartup 以它启动 Cloud
/// </summary>
[StartupTask(Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.High,
    AfterTasks = "ContainerStartup", BeforeTaskList = new[] { "ENApiStartup", "LaunchStartup" })]
internal sealed class AppLifeCycleStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        // 只有一个生命周期：每次从容器获取的都是它
        var appLifeCycle = new AppLifeCycle();
        // Needs Container.Current to be ready; AfterTasks places this task after ContainerStartup
        // for that reason.
        Container.Current.Set(() => appLifeCycle);
        return CompletedTask;
    }
}
