/*
 * Builds the cloud's account system after basic info, configuration and IPC link set-up.
 */
using Sytazo.EasiNote.Business.Account;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// 建立 Cloud 的账号系统（当前用户），在 EN API 登记之前
/// </summary>
[StartupTask(Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.High, BeforeTasks = "ENApiStartup",
    AfterTaskList = new[] { "ENBasicInfoStartup", "ConfigurationStartup", "IPCLinkInitializeStartup" })]
internal sealed class AccountServiceStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        // Runs synchronously, so an exception from Build propagates straight out of RunAsync.
        AccountSystemBuilder.Build();
        return CompletedTask;
    }
}
