using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.EasiNote.Business.Shell.StateManager.StableState;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// Cloud 处理 Shell 的通知：Shell 连上后请 Cloud 广播它的稳定状态
/// </summary>
[StartupTask(Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.High, BeforeTasks = "ENApiStartup",
    AfterTaskList = new[] { "ENBasicInfoStartup", "ConfigurationStartup", "IPCLinkInitializeStartup" })]
internal sealed class CloudEasiServerIpcHandlerRegisterStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        ServerProxy.Instance.AddProcessor(ProcessStableStateHandler.RequestStableProgressInfoId,
            _ => ServerProxy.Instance.Broadcast(ProcessStableStateHandler.StableProgressInfoId, ProcessStableState.GetProcessStableState()));
        return CompletedTask;
    }
}
