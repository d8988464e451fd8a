/*
 * Starts document-open performance tracking between ENApiStartup and Foundation.
 */
using Sytazo.EasiNote.Business.Courseware.Cloud.DocOpenPerformance;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// 与 Shell 的 ChatStartup 相同：开始记录课件打开的性能
/// </summary>
[StartupTask(Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.High, AfterTasks = "ENApiStartup", BeforeTasks = "Foundation")]
internal sealed class ChatStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        // Not awaited: the task returns CompletedTask right after the call returns, without
        // waiting for initialization to finish.
        DocOpenPerformanceFactory.InitAsync();
        return CompletedTask;
    }
}
