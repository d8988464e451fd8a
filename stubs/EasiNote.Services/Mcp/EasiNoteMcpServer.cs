// Stand-in for the MCP server of EasiNote (the Myou MCP framework and its stdio / streamable HTTP transports),
// which cannot be had here: the servers start with no transport and expose nothing to agents.
using System.Threading.Tasks;
using Sytazo.IO;

namespace Sytazo.EasiNote.Mcp
{
    /// <summary>
    /// 向智能体开放程序功能的 MCP 服务
    /// </summary>
    public interface IEasiNoteMcpServer
    {
        Task RunAsync();
    }

    /// <summary>
    /// Cloud 与 Shell 各自的 MCP 服务
    /// </summary>
    public class EasiNoteMcpServer : IEasiNoteMcpServer
    {
        private readonly bool _isCloud;

        public EasiNoteMcpServer(bool isCloud)
        {
            _isCloud = isCloud;
        }

        public Task RunAsync()
        {
            Log.Info($"[Mcp] The MCP transport is not available here; the {(_isCloud ? "Cloud" : "Shell")} MCP server does not listen.");
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// Shell 经进程间通讯向 Cloud 的 MCP 服务开放的功能
    /// </summary>
    public class EasiNoteMcpServerOnShellOverIpc
    {
        public Task RunAsync()
        {
            Log.Info("[Mcp] The MCP transport is not available here; the Shell exposes no MCP tool.");
            return Task.CompletedTask;
        }
    }
}
