/*
 * Gives each process two named-pipe servers. One receives notifications and the other answers JSON
 * requests by route. Each server is created on first access and started separately. A pipe name
 * holds the kind and the process Id, for example kind "JsonIpc" in process 4321 gives
 * "EasiNote_JsonIpc_4321". Another process that knows the target Id can build the same name by
 * passing it to GetPipeName. The invariant culture keeps the digits plain.
 */
using System;
using System.Globalization;
using EasiServer.IPC.WCF.Duplex.Pipe;
using EasiServer.IPC.WCF.Message;

namespace Sytazo.EasiNote.Ipc
{
    /// <summary>
    /// 本进程对其它进程开放的通讯服务，每个进程一组，管道名带进程 Id
    /// </summary>
    public class ApplicationIpcManager
    {
        /// <summary>
        /// Lazy creates no Server until a getter runs. Its default mode creates only one instance,
        /// even when two threads make the first call at the same time.
        /// </summary>
        private readonly Lazy<IpcProvider> _ipcProvider = new Lazy<IpcProvider>(() => new IpcProvider(GetPipeName("Ipc")));
        private readonly Lazy<JsonIpcDirectRoutedProvider> _jsonProvider =
            new Lazy<JsonIpcDirectRoutedProvider>(() => new JsonIpcDirectRoutedProvider(GetPipeName("JsonIpc")));

        /// <summary>
        /// 本进程的通讯服务
        /// </summary>
        public IpcProvider GetOrCreateIpcProvider() => _ipcProvider.Value;

        /// <summary>
        /// 按路由应答 JSON 请求的服务
        /// </summary>
        public JsonIpcDirectRoutedProvider GetJsonIpcDirectRoutedProvider() => _jsonProvider.Value;

        /// <summary>
        /// 进程 <paramref name="processId"/> 的 <paramref name="kind"/> 服务的管道名
        /// </summary>
        public static string GetPipeName(string kind, int? processId = null) =>
            $"EasiNote_{kind}_{(processId ?? Environment.ProcessId).ToString(CultureInfo.InvariantCulture)}";
    }

    /// <summary>
    /// 本进程的通讯服务：接收其它进程的通知
    /// </summary>
    public class IpcProvider
    {
        private readonly Server _server;

        internal IpcProvider(string pipeName)
        {
            _server = new Server(pipeName);
        }

        public bool IsStarted { get; private set; }

        public void StartServer()
        {
            // The flag is set before Start, so later calls do nothing, and it stays true even if
            // Start throws.
            if (!IsStarted)
            {
                IsStarted = true;
                _server.Start();
            }
        }
    }

    /// <summary>
    /// 按路由应答 JSON 请求的服务：请求的 Id 是路由，数据是 JSON
    /// </summary>
    public class JsonIpcDirectRoutedProvider
    {
        /// <summary>
        /// AddRequestHandler stores each handler in the server's RequestHandlers through the
        /// indexer, so adding the same route twice replaces the earlier handler.
        /// </summary>
        private readonly Server _server;
        private bool _isStarted;

        internal JsonIpcDirectRoutedProvider(string pipeName)
        {
            _server = new Server(pipeName);
        }

        /// <summary>
        /// 以 <paramref name="handler"/> 应答路由为 <paramref name="route"/> 的请求，返回值以 JSON 回复
        /// </summary>
        public void AddRequestHandler(string route, Func<RequestMessage, object?> handler) => _server.RequestHandlers[route] = handler;

        public void StartServer()
        {
            // Same one-time start guard as IpcProvider, with the flag set before Start.
            if (!_isStarted)
            {
                _isStarted = true;
                _server.Start();
            }
        }
    }
}
