using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Business.DuplexInstance.Server
{
    /// <summary>
    /// Cloud 所知的 Shell 客户端
    /// </summary>
    public sealed class ClientManager
    {
        public static ClientManager Instance { get; } = new ClientManager();

        private ClientManager()
        {
        }

        private readonly ConcurrentDictionary<string, bool> _readyClients = new ConcurrentDictionary<string, bool>();

        /// <summary>
        /// 最后连上 Cloud 且已就绪（主窗口已显示）的 Shell 的 Id；没有时为 null
        /// </summary>
        public string? NewestClient => ServerProxy.Instance.ClientIds.LastOrDefault(_readyClients.ContainsKey);

        /// <summary>
        /// Id 为 <paramref name="clientId"/> 的 Shell 的主窗口已显示
        /// </summary>
        public void SetReady(string? clientId) => _readyClients[clientId ?? string.Empty] = true;

        /// <summary>
        /// 以 <paramref name="mode"/> 运行的 Shell 进程
        /// </summary>
        public IReadOnlyList<(System.Diagnostics.Process Process, string SubMode)> GetByAppMode(AppMode mode) => ClientCreator.GetRunningClients(mode);

        /// <summary>
        /// 空白板的 Shell（Cloud 不带文件启动的，如后台预先启动的那个）中已连接的一个的 Id；没有时为 null
        /// </summary>
        public Task<string?> GetEmptyClientAsync() => Task.Run(() =>
        {
            var connected = ServerProxy.Instance.ClientIds;
            // Shell 以 "Shell_进程 Id" 连接（见 ClientProxy）；带文件启动的 Shell 的第一个参数是文件
            return Enum.GetValues<AppMode>()
                .SelectMany(ClientCreator.GetRunningClients)
                .Where(c => c.Process.StartInfo.ArgumentList.FirstOrDefault() == "--Shell")
                .Select(c => $"Shell_{c.Process.Id}")
                .FirstOrDefault(connected.Contains);
        });
    }
}
