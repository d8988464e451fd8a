/*
 * Registers a factory for the resource relation provider in the container, after the core UI
 * feature tasks and before the ViewModelStartup task.
 */
using System.Threading.Tasks;

using Sytazo.Composition;
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.Cloud;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(Categories = StartupCategory.Essential | StartupCategory.ENResource, BeforeTasks = "ViewModelStartup",
        AfterTasks = TaskNames_CoreUIFeature, CriticalLevel = StartupCriticalLevel.Exception)]
    internal class ResourceRelationStartup: StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            Container.Current.Set<IResourceRelationProvider>(() => new ResourceRelationProvider());
            return StartupTask.CompletedTask;
        }
    }
}
