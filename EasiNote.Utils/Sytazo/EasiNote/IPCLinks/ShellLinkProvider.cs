using System;
using System.Globalization;
using System.Threading.Tasks;
using EasiServer.IPC.WCF.Duplex.Pipe;
using Sytazo.EasiNote.Business.DuplexInstance.Server;

namespace Sytazo.EasiNote.IPCLinks
{
    /// <summary>
    /// Shell 到 Cloud 的连接，连接 Cloud 的 <see cref="ServerProxy.PipeName"/>
    /// </summary>
    public sealed class ShellLinkProvider
    {
        private readonly Client _client;

        internal ShellLinkProvider()
        {
            _client = new Client(ServerProxy.PipeName, $"Shell_{Environment.ProcessId.ToString(CultureInfo.InvariantCulture)}");
            ClientRequestHandler = new ClientRequestHandler(_client);
        }

        /// <summary>
        /// 此 Shell 在连接中的 Id
        /// </summary>
        public string ClientId => _client.ClientId;

        /// <summary>
        /// 连接 Cloud
        /// </summary>
        public Task BindingServerAsync() => _client.BindingServerAsync();

        /// <summary>
        /// 向 Cloud 发请求
        /// </summary>
        public ClientRequestHandler ClientRequestHandler { get; }
    }
}
