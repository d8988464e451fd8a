/*
 * Configures logging from the startup context's configs, after the basic info task and before the
 * core collection tasks, and completes synchronously.
 */
using System.Threading.Tasks;

using Sytazo.EasiNote.Business.LogConfigurations;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Tasks
{
    [StartupTask(Categories = StartupCategory.Essential | StartupCategory.ENLog, BeforeTasks = TaskNames_CoreCollection,
        AfterTasks = TaskNames_ENBasicInfo, CriticalLevel = StartupCriticalLevel.Exception)]
    public class LogStartup : StartupTask
    {
        protected override Task RunAsync(IStartupContext context)
        {
            ENLoggerConfiguration.ConfigureLog(context.Configs);
            return StartupTask.CompletedTask;
        }
    }
}
