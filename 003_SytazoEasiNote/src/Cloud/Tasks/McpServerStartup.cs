/*
 * Creates the MCP server and registers it in the container, starts it after the app is ready, and
 * then runs the agent debug startup task.
 */
using Sytazo.Composition;
using Sytazo.EasiNote.Agents.StartupTasks;
using Sytazo.EasiNote.Mcp;
using Sytazo.EasiNote.Startup.Core;

namespace Sytazo.EasiNote.Cloud.Tasks
{
    /// <summary>
    /// MCP Server 启动任务
    /// 在应用启动完成（AppReady）后初始化和启动 MCP 服务
    /// </summary>
    [StartupTask(
        Categories = StartupCategory.Startup,
        AfterTasks = "AppReady",
        BeforeTasks = "StartupCompleted",
        CriticalLevel = StartupCriticalLevel.Critical)]
    public class McpServerStartup : StartupTask
    {
        /// <inheritdoc/>
        protected override async Task RunAsync(IStartupContext context)
        {
            // 创建并注册 MCP Server
            IEasiNoteMcpServer mcpServer = new EasiNoteMcpServer(EN.CommandOptions.IsCloud);
            // Registered before RunAsync, so anything resolving the server during its startup gets
            // this same instance.
            Container.Current.Set(() => mcpServer);
            
            // 启动 MCP Server
            await mcpServer.RunAsync();
            // Runs only after the MCP server's RunAsync completes, and it is skipped if that call
            // throws.
            await new EasiNoteAgentDebugStartupTask().RunAsync();

        }
    }
}
