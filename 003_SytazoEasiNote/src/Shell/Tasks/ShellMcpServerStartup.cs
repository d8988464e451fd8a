/*
 * Starts the EasiNote MCP server that runs on the shell over IPC. It awaits RunAsync, so this
 * startup task completes only when the server's task completes.
 */
using System.Threading.Tasks;
using Sytazo.EasiNote.Startup.Core;
using Sytazo.EasiNote.Mcp;
using Myou;//Myou是MCP框架，支持stdio(local)、streamable http(remote)两种模式，compat sse(deprecated remote)

namespace Sytazo.EasiNote.Shell.Tasks
{
    [StartupTask(Categories = StartupCategory.Application, AfterTasks = "IpcInitStartup", BeforeTasks = "IpcReadyStartup", CriticalLevel = StartupCriticalLevel.Low)]
    /*
     * StartupCriticalLevel.Low表示不"关键"，"关键"指的是任务必须等到前置任务完成后才能继续等逻辑，不是"重要程度"的意思
     * BeforeTasks = "IpcReadyStartup" 的意思是比ipc初始化（IPCLinkInitialize）晚，但是比ipc ready（ipc加载MCP，屏幕数据也在这个位置，以此区分被调用时的参数）早
     */
    public class ShellMcpServerStartup : StartupTask
    {
        protected override async Task RunAsync(IStartupContext context)
        {
           await new EasiNoteMcpServerOnShellOverIpc().RunAsync();
        }
    }
}
