/*
 * Startup task in the Define category that runs after Foundation and before ViewModelStartup, and
 * registers factories for the teaching plan services in the global container.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.Business.Cloud;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.UI.TeachingPlan.Display;
using Sytazo.EasiNote.UI.TeachingPlan.Edit;
using Sytazo.EasiNote.UI.TeachingPlan.Export;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Tasks;

[StartupTask(Categories = StartupCategory.Define, BeforeTasks = "ViewModelStartup", AfterTasks = "Foundation",
    CriticalLevel = StartupCriticalLevel.基础环境设置)]
class TeachingPlanStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        Container.Current.Set<ITeachingPlanEditProvider>(() => new TeachingPlanEditProvider());
        Container.Current.Set<ITeachingPlanExportProvider>(() => new TeachingPlanExportProvider());
        // ITeachingPlanProvider and ITeachingPlanShareProvider both resolve through Get to this
        // one lazily created instance.
        Container.Current.LazySet<TeachingPlanProvider>(); //它可以同时提供目录与内容服务，不能再分配一个新对象了。
        Container.Current.Set<ITeachingPlanProvider>(() => Container.Current.Get<TeachingPlanProvider>());
        Container.Current.Set<ITeachingPlanShareProvider>(() => Container.Current.Get<TeachingPlanProvider>());
        Container.Current.Set<ITeachingPlanTreeProvider>(() => new TeachingPlanTreeProvider());
        Container.Current.Set<ITeachingPlanDisplayProvider>(() => new TeachingPlanDisplayProvider());
        // All registrations are synchronous, so an already completed task is returned.
        return CompletedTask;
    }
}
