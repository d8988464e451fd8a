using System;
using System.Globalization;
using EasiServer.IPC.WCF.Duplex.Pipe;
using Sytazo.EasiNote.Business.DuplexInstance.Server;
using Sytazo.IO;
using Sytazo.IPC.Network;
using System.Threading.Tasks;

namespace Sytazo.EasiNote.Business.DuplexInstance.Client
{
    /// <summary>
    /// Cloud 与各 Shell 的双工通讯（Shell 一端），连接 Cloud 的 <see cref="ServerProxy.PipeName"/>
    /// </summary>
    public sealed class ClientProxy
    {
        private readonly EasiServer.IPC.WCF.Duplex.Pipe.Client _client =
            new EasiServer.IPC.WCF.Duplex.Pipe.Client(ServerProxy.PipeName, $"Shell_{Environment.ProcessId.ToString(CultureInfo.InvariantCulture)}");

        private ClientProxy()
        {
            _client.ClientMessageHandler.AddMessageListener(ServerProxy.ServerProcessIdNotifyId, message => ServerProcessID = message.DeserializeData<int>());
        }

        public static ClientProxy Instance { get; } = new ClientProxy();

        /// <summary>
        /// Cloud 的进程 Id；连上 Cloud 之前为 null
        /// </summary>
        public int? ServerProcessID { get; private set; }

        /// <summary>
        /// 连接 Cloud
        /// </summary>
        public Task ConnectAsync() => _client.BindingServerAsync();

        /// <summary>
        /// 处理 Cloud 发来的 Id 为 <paramref name="id"/> 的通知
        /// </summary>
        public void AddProcessor(string id, Action<Message> processor) =>
            _client.ClientMessageHandler.AddMessageListener(id, message => processor(new Message(message.Id, message.Data)));

        /// <summary>
        /// 发通知给 Cloud；<paramref name="data"/> 以 JSON 传送。未连接或发送失败时只记录日志
        /// </summary>
        public void Notify(string id, object? data = null)
        {
            if (!_client.Notify(DuplexMessages.Create(id, data, _client.ClientId), out var exception))
            {
                Log.Warn($"[ClientProxy] {id} is not sent to the Cloud: {exception?.Message}");
            }
        }
    }
}
