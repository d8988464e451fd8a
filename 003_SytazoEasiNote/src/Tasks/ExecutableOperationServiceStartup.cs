/*
 * Startup task registering ExecutableOperationService lazily in the container, plus
 * IExecutableOperationService as a factory.
 */
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks;

/// <summary>
/// 登记执行可撤销操作的服务
/// </summary>
[StartupTask(Categories = StartupCategory.AssemblyApi, CriticalLevel = StartupCriticalLevel.Middle, AfterTasks = "CoreUI", BeforeTasks = "UI")]
internal sealed class ExecutableOperationServiceStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        Container.Current.LazySet<ExecutableOperationService>();
        // The factory asks the container for the concrete type on each resolve, so the interface
        // yields whatever instance the lazy registration supplies.
        Container.Current.Set<IExecutableOperationService>(() => Container.Current.Get<ExecutableOperationService>());
        return CompletedTask;
    }
}
