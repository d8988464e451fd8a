/*
 * Sends a request to the connected peer and blocks until it finishes, returning a success flag
 * together with the deserialized value.
 */
using System;
using System.IO;
using EasiServer.IPC.WCF.Duplex.Pipe;
using EasiServer.IPC.WCF.Message;
using Sytazo.IO;

namespace Sytazo.EasiNote.IPCLinks
{
    /// <summary>
    /// 向连接的另一端（Cloud）发请求并等待回复
    /// </summary>
    public sealed class ClientRequestHandler
    {
        private readonly Client _client;

        internal ClientRequestHandler(Client client)
        {
            _client = client;
        }

        /// <summary>
        /// 请求 Id 为 <paramref name="key"/> 的值（未连接时先连接）；连不上、超时或对方没有给出时返回 (false, default)
        /// </summary>
        public (bool, T?) RequestValue<T>(string key)
        {
            try
            {
                // Runs before every request, not just the first one, so a handler created before
                // any connection still connects on its first use.
                _client.BindingServerAsync().GetAwaiter().GetResult();
                var response = _client.RequestAsync(new RequestMessage { Id = key, Source = _client.ClientId }).GetAwaiter().GetResult();
                if (response.Result.Success)
                {
                    return (true, response.Result.DeserializeData<T>());
                }

                // A reply that arrives but is not successful is logged with its message, then
                // falls through to the failure result.
                Log.Warn($"[ClientRequestHandler] {key}: {response.Result.Message}");
            }
            catch (Exception e) when (e is IOException or TimeoutException or InvalidOperationException)
            {
                // Only these three exception types are caught; any other exception goes up to the
                // caller.
                Log.Warn($"[ClientRequestHandler] {key} failed.", e);
            }

            return (false, default);
        }
    }
}
