/*
 * Builds the notify messages that both ends of the duplex pipe send, stamping each with its id and
 * sender. The data constructor is used only for non-null data.
 */
using EasiServer.IPC.WCF.Message;

namespace Sytazo.EasiNote.Business.DuplexInstance
{
    internal static class DuplexMessages
    {
        /// <summary>
        /// 通知消息；<paramref name="data"/> 为 null 时不带数据
        /// </summary>
        public static NotifyMessage Create(string id, object? data, string source)
        {
            var message = data is null ? new NotifyMessage() : new NotifyMessage(data);
            message.Id = id;
            message.Source = source;
            return message;
        }
    }
}
