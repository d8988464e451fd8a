/*
 * Starts the document-open performance setup after ENApiStartup and before Foundation.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Business.Courseware.Cloud.DocOpenPerformance;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Shell.Tasks;

[StartupTask(BeforeTasks = nameof(Foundation), AfterTasks = nameof(ENApiStartup), CriticalLevel = StartupCriticalLevel.SpecificLevel)]
internal sealed class ChatStartup : StartupTask
{
    /// <inheritdoc />
    protected override Task RunAsync(IStartupContext context)
    {
        // The result of InitAsync is not awaited, so this task completes at once and any failure
        // is not observed here.
        DocOpenPerformanceFactory.InitAsync();
        return CompletedTask;
    }
}
