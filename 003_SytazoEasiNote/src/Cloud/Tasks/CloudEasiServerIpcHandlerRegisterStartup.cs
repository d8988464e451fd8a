/*
 * Registers the cloud's handlers for shell messages on the IPC server, after the IPC link is
 * initialized and before ENApiStartup. The handlers run later, as messages arrive.
 */
using Sytazo.EasiNote.Business;
using Sytazo.EasiNote.Business.DuplexInstance.Client;
using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.EasiNote.Business.Shell.StateManager.StableState;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks;

/// <summary>
/// Cloud 处理 Shell 的通知：Shell 连上后请 Cloud 广播它的稳定状态；Shell 切换了模式、要 Cloud 显示课件主页、主窗口已显示
/// </summary>
[StartupTask(Categories = StartupCategory.Api, CriticalLevel = StartupCriticalLevel.High, BeforeTasks = "ENApiStartup",
    AfterTaskList = new[] { "ENBasicInfoStartup", "ConfigurationStartup", "IPCLinkInitializeStartup" })]
internal sealed class CloudEasiServerIpcHandlerRegisterStartup : StartupTask
{
    protected override Task RunAsync(IStartupContext context)
    {
        // Answers by broadcast, so every connected shell receives the stable state, not only the
        // shell that asked.
        ServerProxy.Instance.AddProcessor(ProcessStableStateHandler.RequestStableProgressInfoId,
            _ => ServerProxy.Instance.Broadcast(ProcessStableStateHandler.StableProgressInfoId, ProcessStableState.GetProcessStableState()));
        ServerProxy.Instance.AddProcessor("AppModeChange", message =>
        {
            // Parsing is case-sensitive. An unknown name is dropped silently, while a numeric
            // string such as "5" parses even if no member has that value.
            if (Enum.TryParse(message.Content, out AppMode mode))
            {
                // The mode is recorded per sending shell, keyed by message.Source.
                ClientCreator.SetMode(message.Source, mode);
            }
        });
        ServerProxy.Instance.AddProcessor("ShowTabWindow", _ => CloudApi.NotifyIconProvider.BizWindowProvider.ShowEditingCloudWindowAsync(false));
        ServerProxy.Instance.AddProcessor(ClientToCloudNotifyId.SetAppReady, message => ClientManager.Instance.SetReady(message.Source));
        return CompletedTask;
    }
}
