// Part of the MCP stand-in (see EasiNoteMcpServer): the agent debugging entry starts nothing without a transport.
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Agents.StartupTasks
{
    /// <summary>
    /// 智能体的调试入口（调试时连接 MCP 服务）
    /// </summary>
    public class EasiNoteAgentDebugStartupTask
    {
        public Task RunAsync() => Task.CompletedTask;
    }
}
