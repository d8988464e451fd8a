/*
 * Runs after Foundation and before the MainWindow node. It connects the client proxy, requests
 * stable progress info, initialises the slide-take cooperation task and, when collaboration is on,
 * starts the conversion worker initializer.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Extensions;
using Sytazo.EasiNote.Business.Collaborations;
using Sytazo.EasiNote.Business.Collaborations.Procedure.Convert.CooperationWorkers;
using Sytazo.EasiNote.Business.Shell.StateManager.StableState;
using Sytazo.EasiNote.UI;
using Sytazo.EasiNote.Business.DuplexInstance.Client;
using Sytazo.EasiNote.Business.SlideTake.ServiceThumbnailTask.Cooperation;

namespace Sytazo.EasiNote.Shell.Tasks
{
    /// <summary>
    /// 远程连接客户端初始化。
    /// </summary>
    [StartupTask(BeforeTasks = "MainWindow", AfterTasks = nameof(Foundation), CriticalLevel = StartupCriticalLevel.SpecificLevel)]
    internal sealed class ClientProxyStartup : StartupTask
    {
        protected override async Task RunAsync(IStartupContext context)
        {
            // The connection is awaited, so the steps below, and this task's completion, come only
            // after ConnectAsync finishes. A failure here ends the task before those steps run.
            await ClientProxy.Instance.ConnectAsync();
            ProcessStableStateHandler.RequestStableProgressInfo();
            SlideTakeCooperationTaskFactory.Init();
            
            // The conversion initializer runs only when CollaborationFeatureHelper.IsEnable is
            // true.
            if (CollaborationFeatureHelper.IsEnable)
            {
                CollaborationConvertCooTaskInitializer.Run();
            }
        }
    }
}
