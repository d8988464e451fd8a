/*
 * Installs a MEF-backed adapter as the global Container.Current during shell startup, ordered
 * before the Foundation task, and completes synchronously.
 */
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Shell.Tasks;

/// <summary>
/// 容器启动任务
/// </summary>
[StartupTask(
    Categories = StartupCategory.Shell,
    BeforeTasks = "Foundation",
    CriticalLevel = StartupCriticalLevel.BackgroundError)]
internal sealed class ContainerStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        Container.Current = new MefContainerAdapter();

        return CompletedTask;
    }
}
