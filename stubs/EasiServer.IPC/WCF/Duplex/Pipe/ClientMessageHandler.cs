// Stand-in for EasiServer.IPC (not served here): the notification listeners of a client, by id.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using EasiServer.IPC.WCF.Message;

namespace EasiServer.IPC.WCF.Duplex.Pipe
{
    /// <summary>
    /// 客户端收到的通知消息，按消息 Id 分发给监听者
    /// </summary>
    public class ClientMessageHandler
    {
        private readonly ConcurrentDictionary<string, Action<NotifyMessage>> _listeners = new ConcurrentDictionary<string, Action<NotifyMessage>>();

        public void AddMessageListener(string id, Action<NotifyMessage> listener)
        {
            _listeners.AddOrUpdate(id, listener, (_, existing) => existing + listener);
        }

        public void RemoveAllMessageListener()
        {
            _listeners.Clear();
        }

        internal void Dispatch(NotifyMessage message)
        {
            if (!_listeners.TryGetValue(message.Id, out var listener))
            {
                return;
            }

            try
            {
                listener(message);
            }
            catch (Exception e)
            {
                // A failing listener must not end the read loop and look like a broken pipe.
                Trace.TraceError($"Handler of {message.Id} failed: {e}");
            }
        }
    }
}
