/*
 * Refreshes the cached projection-device state once the app is ready, before startup completes, so
 * later checks such as ProjectionRegisterStartup read current data.
 */
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks
{
    /// <summary>
    /// 确保投影认知及时更新
    /// </summary>
    [StartupTask(
        BeforeTasks = "StartupCompleted",
        AfterTasks = "AppReady",
        Categories = StartupCategory.UI,
        CriticalLevel = StartupCriticalLevel.Critical)]
    internal sealed class ProjectionCacheStartup : StartupTask
    {
        /// <inheritdoc/>
        protected override Task RunAsync(IStartupContext context)
        {
            ProjectionApi.UpdateProjectionCache();
            return CompletedTask;
        }
    }
}
