using System;
using Sytazo.IO;

namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 逐个调用事件的处理函数
    /// </summary>
    public static class EventHandlerExtensions
    {
        /// <summary>
        /// 按订阅的顺序逐个调用；一个处理函数抛出异常时，之后的不再调用
        /// </summary>
        public static void InvokeOneByOne(this EventHandler handler, object? sender, EventArgs e)
        {
            // The invocation list is a snapshot, so handlers added or removed during the loop do
            // not affect this call. A null handler, meaning no subscribers, throws.
            foreach (EventHandler one in handler.GetInvocationList())
            {
                one(sender, e);
            }
        }

        /// <summary>
        /// 按订阅的顺序逐个调用；一个处理函数抛出的异常只记录日志，之后的照常调用
        /// </summary>
        public static void InvokeOneByOneSafely(this EventHandler handler, object? sender, EventArgs e)
        {
            foreach (EventHandler one in handler.GetInvocationList())
            {
                // Each handler is wrapped on its own, so one failure does not skip the rest.
                Safely(() => one(sender, e));
            }
        }

        /// <inheritdoc cref="InvokeOneByOneSafely(EventHandler, object?, EventArgs)"/>
        public static void InvokeOneByOneSafely<T>(this EventHandler<T> handler, object? sender, T e)
        {
            // Same snapshot and null rules as the non-generic version.
            foreach (EventHandler<T> one in handler.GetInvocationList())
            {
                Safely(() => one(sender, e));
            }
        }

        private static void Safely(Action action)
        {
            try
            {
                action();
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed. The caller never sees it.
                Log.Error("An event handler failed.", ex);
            }
        }
    }
}
