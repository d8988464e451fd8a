// Stand-in for EasiServer.IPC (not served here): the duplex pipe server. It accepts any number of
// clients on one named pipe, hands their notifications to its MessageHandler, and sends
// notifications to all of them.
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;
using EasiServer.IPC.WCF.Message;
using Newtonsoft.Json;

namespace EasiServer.IPC.WCF.Duplex.Pipe
{
    /// <summary>
    /// 命名管道的双工服务端
    /// </summary>
    public sealed class Server : IDisposable
    {
        private readonly string _address;
        private readonly List<NamedPipeServerStream> _clients = new List<NamedPipeServerStream>();
        private NamedPipeServerStream? _listening;
        private volatile bool _disposed;

        /// <param name="address">管道名</param>
        public Server(string address)
        {
            _address = address;
        }

        /// <summary>
        /// 客户端发来的通知的监听者
        /// </summary>
        public ClientMessageHandler MessageHandler { get; } = new ClientMessageHandler();

        /// <summary>
        /// 每个客户端连接上时，发给它的通知（如服务端的信息）；为 null 时不发
        /// </summary>
        public Func<NotifyMessage>? Greeting { get; set; }

        /// <summary>
        /// 开始等待客户端连接
        /// </summary>
        public void Start() => _ = Task.Run(AcceptLoopAsync);

        /// <summary>
        /// 发通知给所有已连接的客户端；发送失败的客户端被断开
        /// </summary>
        public void Broadcast(NotifyMessage message)
        {
            lock (_clients)
            {
                foreach (var pipe in _clients.ToArray())
                {
                    Send(pipe, message);
                }
            }
        }

        public void Dispose()
        {
            _disposed = true;
            _listening?.Dispose();
            lock (_clients)
            {
                _clients.ForEach(pipe => pipe.Dispose());
                _clients.Clear();
            }
        }

        private async Task AcceptLoopAsync()
        {
            while (!_disposed)
            {
                var pipe = new NamedPipeServerStream(_address, PipeDirection.InOut, NamedPipeServerStream.MaxAllowedServerInstances,
                    PipeTransmissionMode.Byte, PipeOptions.Asynchronous);
                _listening = pipe;
                try
                {
                    await pipe.WaitForConnectionAsync().ConfigureAwait(false);
                }
                catch (Exception) when (_disposed)
                {
                    pipe.Dispose();
                    return;
                }

                lock (_clients)
                {
                    _clients.Add(pipe);
                    if (Greeting?.Invoke() is { } greeting)
                    {
                        Send(pipe, greeting);
                    }
                }

                _ = Task.Run(() => ReadLoopAsync(pipe));
            }
        }

        private async Task ReadLoopAsync(NamedPipeServerStream pipe)
        {
            try
            {
                using var reader = PipeEnvelope.CreateReader(pipe);
                while (await PipeEnvelope.ReadAsync(reader).ConfigureAwait(false) is { } envelope)
                {
                    if (envelope.Notify is { } notify)
                    {
                        MessageHandler.Dispatch(notify);
                    }
                }
            }
            catch (Exception e) when (e is IOException or ObjectDisposedException or JsonException)
            {
            }

            Drop(pipe);
        }

        private void Send(NamedPipeServerStream pipe, NotifyMessage message)
        {
            try
            {
                new PipeEnvelope { Notify = message }.WriteTo(pipe);
            }
            catch (Exception e) when (e is IOException or ObjectDisposedException or InvalidOperationException)
            {
                Drop(pipe);
            }
        }

        private void Drop(NamedPipeServerStream pipe)
        {
            lock (_clients)
            {
                _clients.Remove(pipe);
            }

            pipe.Dispose();
        }
    }
}
