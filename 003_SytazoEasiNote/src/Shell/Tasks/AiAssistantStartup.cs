/*
 * Registers the AI tool mutation executor, the courseware API and the browser callback factory in
 * the container. This runs in both categories, after ContainerStartup and before ENApiStartup.
 */
using System.Threading.Tasks;
using Sytazo.Composition;
using Sytazo.EasiNote.Extensions.AITools;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Shell.Tasks;

[StartupTask(
    Categories = StartupCategory.Edit | StartupCategory.Display,
    AfterTasks = nameof(ContainerStartup),
    BeforeTasks = nameof(ENApiStartup),
    CriticalLevel = StartupCriticalLevel.Normal)]
public sealed class AiAssistantStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        // Each factory calls Container.Current.Get for its dependencies only when it runs, not
        // when it is registered.
        Container.Current.Set(() => new AIToolMutationExecutor());
        Container.Current.Set<IAIToolCoursewareApi>(() => new AIToolCoursewareApi(
            Container.Current.Get<AIToolMutationExecutor>()));
        Container.Current.Set<IAiAssistantBrowserCallbackFactory>(() =>
            new AiAssistantBrowserCallbackFactory(
                Container.Current.Get<IAIToolCoursewareApi>(),
                Container.Current.Get<AIToolMutationExecutor>()));

        return CompletedTask;
    }
}
