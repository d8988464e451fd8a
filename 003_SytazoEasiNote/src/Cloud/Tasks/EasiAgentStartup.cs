/*
 * Calls EasiAgentHelper.StartEasiAgent as a minimum-critical startup task, ordered after AppReady
 * and before StartupCompleted, and returns at once.
 */
using Sytazo.EasiNote.Startup;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Utils;
using System.Linq;
using System.Threading.Tasks;
namespace Sytazo.EasiNote.Cloud.Tasks;

[StartupTask(
    AfterTasks = "AppReady",
CriticalLevel = StartupCriticalLevel.Min, 
    BeforeTasks = "StartupCompleted",
    Categories = StartupCategory.EasiNote
    )]
internal sealed class EasiAgentStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        EasiAgentHelper.StartEasiAgent();
        return CompletedTask;
    }
}
