/*
 * Installs the shared courseware storage parser for the cloud, after basic info and before the UI
 * node.
 */
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Tasks;

namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// Cloud 读写课件所用的存储解析器
/// </summary>
[StartupTask(Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.High, AfterTasks = "ENBasicInfoStartup", BeforeTasks = "UI")]
internal sealed class CloudStorageStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        StorageStartup.SetupStorageParser();
        return CompletedTask;
    }
}
