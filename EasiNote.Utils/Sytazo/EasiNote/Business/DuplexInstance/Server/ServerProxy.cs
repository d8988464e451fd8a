using System;
using EasiServer.IPC.WCF.Duplex.Pipe;
using EasiServer.IPC.WCF.Message;
using Sytazo.EasiNote.Business.CustomStartup.Ipc;
using Sytazo.EasiNote.Customs;
using Sytazo.IO;
using Sytazo.IPC.Network;

namespace Sytazo.EasiNote.Business.DuplexInstance.Server
{
    /// <summary>
    /// Cloud 与各 Shell 的双工通讯（Cloud 一端）：Cloud 在命名管道 <see cref="PipeName"/> 上等待 Shell 连接
    /// </summary>
    public sealed class ServerProxy
    {
        /// <summary>
        /// 连上的 Shell 收到的第一条通知的 Id，数据为 Cloud 的进程 Id
        /// </summary>
        internal const string ServerProcessIdNotifyId = "ServerProcessId";

        private static readonly Lazy<ServerProxy> LazyInstance = new Lazy<ServerProxy>(() => new ServerProxy());

        private readonly EasiServer.IPC.WCF.Duplex.Pipe.Server _server = new EasiServer.IPC.WCF.Duplex.Pipe.Server(PipeName);

        private ServerProxy()
        {
            _server.Greeting = () => DuplexMessages.Create(ServerProcessIdNotifyId, Environment.ProcessId, nameof(ServerProxy));
            // Shell 中打开的插件（Web 工具）向 Cloud 要启动参数中的第三方令牌
            _server.RequestHandlers[CustomStartupIpcDto.AskCustomStartupInfoKey] =
                _ => new CustomStartupIpcDto { ThirdToken = EN.CommandOptions.ThirdToken };
            _server.Start();
        }

        /// <summary>
        /// 第一次取时开始等待 Shell 连接
        /// </summary>
        public static ServerProxy Instance => LazyInstance.Value;

        /// <summary>
        /// Cloud 与 Shell 通讯的管道名，每个用户一个
        /// </summary>
        public static string PipeName { get; } = $"{CustomEdition.Current.Info.ProcessPipeName}_Duplex_{Environment.UserName}";

        /// <summary>
        /// 已连接的 Shell 的 Id（Shell_进程 Id）
        /// </summary>
        public IReadOnlyList<string> ClientIds => _server.ClientIds;

        /// <summary>
        /// 发通知给 Id 为 <paramref name="clientId"/> 的 Shell；<paramref name="data"/> 以 JSON 传送。
        /// <paramref name="clientId"/> 为 null 或这个 Shell 没有连接时只记录日志
        /// </summary>
        public void Notify(string? clientId, string id, object? data)
        {
            if (clientId is null || !_server.Notify(clientId, DuplexMessages.Create(id, data, nameof(ServerProxy))))
            {
                Log.Info($"[ServerProxy] {id} is not sent: the Shell {clientId ?? "null"} is not connected.");
            }
        }

        /// <summary>
        /// 发通知给所有已连接的 Shell；<paramref name="data"/> 以 JSON 传送
        /// </summary>
        public void Broadcast(string id, object? data)
        {
            _server.Broadcast(DuplexMessages.Create(id, data, nameof(ServerProxy)));
        }

        /// <summary>
        /// 处理 Shell 发来的 Id 为 <paramref name="id"/> 的通知
        /// </summary>
        public void AddProcessor(string id, Action<Message> processor) =>
            _server.MessageHandler.AddMessageListener(id, message => processor(new Message(message.Id, message.Data, message.Source)));

        /// <summary>
        /// 停止等待 Shell 连接并断开所有 Shell
        /// </summary>
        public void Stop() => _server.Dispose();
    }
}
