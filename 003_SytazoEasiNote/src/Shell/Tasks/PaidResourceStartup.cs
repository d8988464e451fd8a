/*
 * Registers paid-resource handling at startup. In the shell process, it adds slide-load and board
 * filters to the editing board and a slide-load filter to the displaying board. Otherwise, it
 * registers a courseware-sync after-handler that checks paid resources.
 */
using Sytazo.EasiNote.Business.PaidResources.Management;
using Sytazo.EasiNote.Business.PaidResources.SlideHandlers;
using Sytazo.EasiNote.CoursewareService.CoursewareSync.AfterHandlers;
using static Sytazo.EasiNote.EN;
using Sytazo.EasiNote.Startup.Core;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Shell.Tasks
{
    [StartupTask(
    /*
    异步执行
    */
    Scheduler = StartupScheduler.Asynchronous,

    Categories = StartupCategory.Core | StartupCategory.Shell,
    BeforeTasks = "Foundation",
    AfterTaskList = new[] { "ENApiStartup" },
    CriticalLevel = StartupCriticalLevel.O2_420s
    )]
    class PaidResourceStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            // The branches are exclusive: a process gets either the board filters or the sync
            // handler, never both.
            if (CommandOptions.IsShell)
            {
                EditingBoardApi.AddFilter(new PaidResourceSlideLoadFilter());
                EditingBoardApi.AddFilter(new PaidResourceBoardFilter());
                DisplayingBoardApi.AddFilter(new PaidResourceDisplaySlideLoadFilter());
            }
            else
            {
                CoursewareSyncAfterHandlerFactory.Register(new PaidResourceCheckHandler());
            }

            return base.RunAsync(context);
        }
    }
}
