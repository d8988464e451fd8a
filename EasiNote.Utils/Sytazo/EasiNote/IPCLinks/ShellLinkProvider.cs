using System;
using System.Globalization;
using EasiServer.IPC.WCF.Duplex.Pipe;
using Sytazo.EasiNote.Business.DuplexInstance.Server;

namespace Sytazo.EasiNote.IPCLinks
{
    /// <summary>
    /// Shell 到 Cloud 的连接，连接 Cloud 的 <see cref="ServerProxy.PipeName"/>
    /// </summary>
    public sealed class ShellLinkProvider
    {
        internal ShellLinkProvider()
        {
            var client = new Client(ServerProxy.PipeName, $"Shell_{Environment.ProcessId.ToString(CultureInfo.InvariantCulture)}");
            ClientRequestHandler = new ClientRequestHandler(client);
        }

        /// <summary>
        /// 向 Cloud 发请求
        /// </summary>
        public ClientRequestHandler ClientRequestHandler { get; }
    }
}
