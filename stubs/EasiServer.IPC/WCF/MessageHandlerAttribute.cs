// Stand-in for EasiServer.IPC (not served here): marks a method that handles the notifications
// with the given id; MessageHandlerFactory binds such methods to a client.
using System;

namespace EasiServer.IPC.WCF
{
    /// <summary>
    /// 标记处理某个 Id 的通知消息的方法，方法只有一个 NotifyMessage 参数
    /// </summary>
    [AttributeUsage(AttributeTargets.Method)]
    public sealed class MessageHandlerAttribute : Attribute
    {
        public MessageHandlerAttribute(string id)
        {
            Id = id;
        }

        /// <summary>
        /// 处理的消息 Id
        /// </summary>
        public string Id { get; }
    }
}
