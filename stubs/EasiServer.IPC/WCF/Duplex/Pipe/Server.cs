// Stand-in for EasiServer.IPC (not served here): the duplex pipe server. It accepts any number of
// clients on one named pipe, hands their notifications to its MessageHandler, answers their
// requests through its RequestHandlers, and sends notifications to all of them or to one by its id.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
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
        private readonly Dictionary<NamedPipeServerStream, string> _clientIds = new Dictionary<NamedPipeServerStream, string>();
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
        /// 客户端请求的处理者，按请求 Id；返回值以 JSON 作为成功回复的数据。没有处理者或处理失败时回复失败
        /// </summary>
        public ConcurrentDictionary<string, Func<RequestMessage, object?>> RequestHandlers { get; } =
            new ConcurrentDictionary<string, Func<RequestMessage, object?>>();

        /// <summary>
        /// 已连接并报了 Id 的客户端的 Id
        /// </summary>
        public IReadOnlyList<string> ClientIds
        {
            get
            {
                lock (_clients)
                {
                    return _clientIds.Values.Distinct().ToList();
                }
            }
        }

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
                    Send(pipe, new PipeEnvelope { Notify = message });
                }
            }
        }

        /// <summary>
        /// 发通知给 Id 为 <paramref name="clientId"/> 的客户端；没有这个客户端时返回 false
        /// </summary>
        public bool Notify(string clientId, NotifyMessage message)
        {
            lock (_clients)
            {
                var pipes = _clientIds.Where(x => x.Value == clientId).Select(x => x.Key).ToList();
                pipes.ForEach(pipe => Send(pipe, new PipeEnvelope { Notify = message }));
                return pipes.Count > 0;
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
                        Send(pipe, new PipeEnvelope { Notify = greeting });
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
                    if (envelope.ClientId is { } clientId)
                    {
                        lock (_clients)
                        {
                            _clientIds[pipe] = clientId;
                        }
                    }
                    else if (envelope.Request is { } request)
                    {
                        var response = Answer(request);
                        lock (_clients)
                        {
                            Send(pipe, new PipeEnvelope { Call = envelope.Call, Response = response });
                        }
                    }
                    else if (envelope.Notify is { } notify)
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

        private ResponseMessage Answer(RequestMessage request)
        {
            var response = new ResponseMessage(request) { IsBusinessResponse = true };
            if (!RequestHandlers.TryGetValue(request.Id, out var handler))
            {
                response.Result.Message = $"No handler of {request.Id}.";
                return response;
            }

            try
            {
                var data = handler(request);
                response.Result.Success = true;
                response.Result.Data = data is null ? null : JsonConvert.SerializeObject(data);
            }
            catch (Exception e)
            {
                response.Result.Message = e.Message;
            }

            return response;
        }

        private void Send(NamedPipeServerStream pipe, PipeEnvelope envelope)
        {
            try
            {
                envelope.WriteTo(pipe);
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
                _clientIds.Remove(pipe);
            }

            pipe.Dispose();
        }
    }
}
