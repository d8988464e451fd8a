/*
 * Registers, on a background thread after AppReady, a factory for the remote cooperation
 * initializer. The cooperation task factories are set up only later, when a caller invokes Init on
 * that initializer.
 */
using System.Threading.Tasks;

using Sytazo.Composition;
using Sytazo.EasiNote.Business.Courseware.AIGC.Cooperation;
using Sytazo.EasiNote.Business.DuplexInstance.RemoteCooperation;
using Sytazo.EasiNote.Extensions.AnalysisCoursewares;
using Sytazo.EasiNote.Extensions.CoursewareSlidesOperations;
using Sytazo.EasiNote.Extensions.ProlongedTaskServiceMode.CoursewareLayoutInfoOperations;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(Categories = StartupCategory.Extension | StartupCategory.Essential,
        BeforeTasks = StartupTask.TaskNames_StartupCompleted, AfterTasks = "AppReady",
        CriticalLevel = StartupCriticalLevel.Ignore, Scheduler = StartupScheduler.BackgroundThread)]
    internal sealed class RemoteCooperationStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            Container.Current.Set<IRemoteCooperationInitializer>(() => new RemoteCooperationInitializer());
            return StartupTask.CompletedTask;
        }

        class RemoteCooperationInitializer : IRemoteCooperationInitializer
        {
            /// <summary>
            /// Set to true before InitCore runs, so each initializer instance runs InitCore at most
            /// once. An exception thrown from InitCore is not retried by later Init calls.
            /// </summary>
            private bool _initialized;

            public void Init()
            {
                // The unlocked check skips the lock once initialized. The repeat check inside the
                // lock stops two threads that both passed it from both claiming initialization.
                if (_initialized)
                {
                    return;
                }

                lock (this)
                {
                    if (_initialized)
                    {
                        return;
                    }
                    _initialized = true;
                }

                // Runs outside the lock, so a concurrent caller that finds the flag already set
                // may return before this call's InitCore has finished.
                InitCore();
            }

            private void InitCore()
            {
                AnalysisCoursewareCooperationTaskFactory.Init();
                CoursewareSlidesOperationCooperationTaskFactory.Init();
                CoursewareProcessingWorker.Init();
                CreateCoursewareCooperationTaskFactory.Init();
                CreateCoursewareAndApplyTemplateCooperationTaskFactory.Init();
                OptimizeCoursewareCooperationTaskFactory.Init();
            }
        }
    }
}
