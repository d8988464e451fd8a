// Stand-in for EasiServer.IPC (not served here): binds the [MessageHandler] methods of an object.
using System;
using System.Linq;
using System.Reflection;
using EasiServer.IPC.WCF.Message;

namespace EasiServer.IPC.WCF.Duplex.Pipe
{
    public static class MessageHandlerFactory
    {
        /// <summary>
        /// 把 <typeparamref name="T"/> 中标记了 <see cref="MessageHandlerAttribute"/> 的公共方法登记为对应 Id 的监听者
        /// </summary>
        public static void RegisterHandlers<T>(ClientMessageHandler handler, T target) where T : class
        {
            foreach (var method in typeof(T).GetMethods(BindingFlags.Public | BindingFlags.Instance))
            {
                var attribute = method.GetCustomAttribute<MessageHandlerAttribute>();
                if (attribute is null)
                {
                    continue;
                }

                if (method.GetParameters().Select(x => x.ParameterType).SequenceEqual(new[] { typeof(NotifyMessage) }) == false)
                {
                    throw new ArgumentException($"{typeof(T).Name}.{method.Name} must take one {nameof(NotifyMessage)}.");
                }

                handler.AddMessageListener(attribute.Id, method.CreateDelegate<Action<NotifyMessage>>(target));
            }
        }
    }
}
