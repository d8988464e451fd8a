using Sytazo.EasiNote.Business.Shell.StateManager.ShellStateIPC;
using Sytazo.EasiNote.Startup.Core;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Shell.Tasks
{
    /// <summary>
    /// 注册EasiServer发来的IPC消息
    /// 目的是在Shell进程中处理Server发来的，需要Shell运行的一系列任务
    /// </summary>
    [StartupTask(Categories = StartupCategory.Application,
       BeforeTasks = "AssemblyApiStartup",
       AfterTaskList = new[] { "ENBasicInfoStartup", "ConfigurationStartup", "IPCLinkInitializeStartup", "ENApiStartup" },
       CriticalLevel = StartupCriticalLevel.O2_420s)]
    class ShellEasiServerIpcHandlerRegisterStartup : StartupTask
    {
        // Registers the handlers for messages from the server process. It needs the IPC link and
        // the API tasks listed in its ordering attribute.
        protected override Task RunAsync(IStartupContext context)
        {
            // The register object is created only for this call and is not kept.
            new ShellStateShellLinkRegister().Register();

            return base.RunAsync(context);
        }
    }
}
