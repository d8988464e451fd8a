// Stand-in for EasiServer.IPC (not served here): the duplex pipe client. It connects to the named
// pipe of the server, sends requests and waits for the reply with the same sequence, sends
// notifications, and hands the server's notifications to its ClientMessageHandler.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;
using EasiServer.IPC.WCF.Message;
using Newtonsoft.Json;

namespace EasiServer.IPC.WCF.Duplex.Pipe
{
    /// <summary>
    /// 命名管道的双工客户端
    /// </summary>
    public sealed class Client : IDisposable
    {
        private const int ConnectTimeoutMilliseconds = 3000;
        private static readonly TimeSpan RequestTimeout = TimeSpan.FromSeconds(30);

        private readonly string _address;
        private readonly ConcurrentDictionary<long, TaskCompletionSource<ResponseMessage>> _pending = new ConcurrentDictionary<long, TaskCompletionSource<ResponseMessage>>();
        private readonly SemaphoreSlim _bindLock = new SemaphoreSlim(1, 1);
        private readonly object _writeLock = new object();
        private NamedPipeClientStream? _pipe;
        private long _lastCall;
        private volatile bool _disposed;

        /// <param name="address">服务端管道名</param>
        /// <param name="clientId">此客户端的 Id</param>
        public Client(string address, string clientId)
        {
            _address = address;
            ClientId = clientId;
        }

        public string ClientId { get; }

        /// <summary>
        /// 服务端发来的通知的监听者
        /// </summary>
        public ClientMessageHandler ClientMessageHandler { get; } = new ClientMessageHandler();

        /// <summary>
        /// 已绑定的连接断开（对方退出或管道出错）
        /// </summary>
        public event EventHandler<BoundBreakEventArgs>? BoundBreak;

        /// <summary>
        /// 连接到服务端；已连接时直接返回。连接不上时抛出 <see cref="TimeoutException"/>
        /// </summary>
        public async Task BindingServerAsync()
        {
            await _bindLock.WaitAsync().ConfigureAwait(false);
            try
            {
                if (_disposed)
                {
                    throw new ObjectDisposedException(nameof(Client));
                }

                if (_pipe is { IsConnected: true })
                {
                    return;
                }

                var pipe = new NamedPipeClientStream(".", _address, PipeDirection.InOut, PipeOptions.Asynchronous);
                try
                {
                    await pipe.ConnectAsync(ConnectTimeoutMilliseconds).ConfigureAwait(false);
                }
                catch
                {
                    pipe.Dispose();
                    throw;
                }

                _pipe = pipe;
                Send(new PipeEnvelope { ClientId = ClientId });
                _ = Task.Run(() => ReadLoopAsync(pipe));
            }
            finally
            {
                _bindLock.Release();
            }
        }

        /// <summary>
        /// 发送请求并等待回复（等待 30 秒）；回复按调用号对应，与请求的 Sequence 无关
        /// </summary>
        public async Task<ResponseMessage> RequestAsync(RequestMessage request)
        {
            var call = Interlocked.Increment(ref _lastCall);
            var waiting = new TaskCompletionSource<ResponseMessage>(TaskCreationOptions.RunContinuationsAsynchronously);
            _pending[call] = waiting;
            try
            {
                Send(new PipeEnvelope { Call = call, Request = request });
                return await waiting.Task.WaitAsync(RequestTimeout).ConfigureAwait(false);
            }
            finally
            {
                _pending.TryRemove(call, out _);
            }
        }

        /// <summary>
        /// 发送通知；发送失败时返回 false 并给出异常
        /// </summary>
        public bool Notify(NotifyMessage message, out Exception? exception)
        {
            try
            {
                Send(new PipeEnvelope { Notify = message });
                exception = null;
                return true;
            }
            catch (Exception e)
            {
                exception = e;
                return false;
            }
        }

        public void Dispose()
        {
            _disposed = true;
            _pipe?.Dispose();
        }

        private void Send(PipeEnvelope envelope)
        {
            var pipe = _pipe ?? throw new InvalidOperationException($"The client is not bound to {_address}.");
            lock (_writeLock)
            {
                envelope.WriteTo(pipe);
            }
        }

        private async Task ReadLoopAsync(NamedPipeClientStream pipe)
        {
            Exception? error = null;
            try
            {
                using var reader = PipeEnvelope.CreateReader(pipe);
                while (await PipeEnvelope.ReadAsync(reader).ConfigureAwait(false) is { } envelope)
                {
                    if (envelope.Response is { } response && _pending.TryGetValue(envelope.Call, out var waiting))
                    {
                        waiting.TrySetResult(response);
                    }
                    else if (envelope.Notify is { } notify)
                    {
                        ClientMessageHandler.Dispatch(notify);
                    }
                }
            }
            catch (Exception e) when (e is IOException or ObjectDisposedException or JsonException)
            {
                error = e;
            }

            Interlocked.CompareExchange(ref _pipe, null, pipe);
            pipe.Dispose();
            foreach (var waiting in _pending.Values)
            {
                waiting.TrySetException(new IOException($"The pipe {_address} was closed.", error));
            }

            if (!_disposed)
            {
                BoundBreak?.Invoke(this, new BoundBreakEventArgs(error));
            }
        }
    }
}
