/*
 * Holds event handlers without keeping their target objects alive. Add stores weak references to
 * the handler and its invoker and pins both strongly in a ConditionalWeakTable keyed by the
 * handler's target, so they live as long as that target. Once the target is collected, the weak
 * references fail and Invoke drops the entry. Invoke copies the live invokers under the lock and
 * calls them outside it.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace Rennorex.WeakEvents
{
    /// <summary>
    /// 弱事件：只弱引用事件处理函数的所属对象，所属对象被回收后处理函数自动失效，不需要取消订阅。
    /// </summary>
    /// <typeparam name="TEventArgs">事件参数的类型。</typeparam>
    public class WeakEvent<TEventArgs>
    {
        /// <summary>
        /// 让处理函数及其调用方法与所属对象同生命周期（所属对象活着，它们就活着）。
        /// </summary>
        private readonly ConditionalWeakTable<object, List<object>> _keepAlive = new ConditionalWeakTable<object, List<object>>();

        private readonly List<(WeakReference<Delegate> Handler, WeakReference<Action<object?, TEventArgs>> Invoker)> _handlers
            = new List<(WeakReference<Delegate>, WeakReference<Action<object?, TEventArgs>>)>();

        /// <summary>
        /// 添加一个处理函数。<paramref name="invoker"/> 是调用这个处理函数的方法（通常为 handler.Invoke）。
        /// 静态方法没有所属对象，会一直被引用。
        /// </summary>
        public void Add(Delegate handler, Action<object?, TEventArgs> invoker)
        {
            lock (_handlers)
            {
                // Static handlers have no target, so they are pinned under this event and live as
                // long as it does; the table never lets a value keep its own key alive, so a
                // delegate that refers to its target still lets that target be collected.
                var alive = _keepAlive.GetValue(handler.Target ?? this, _ => new List<object>());
                // Handler and invoker are added as an adjacent pair, a layout that Remove relies
                // on.
                alive.Add(handler);
                alive.Add(invoker);
                _handlers.Add((new WeakReference<Delegate>(handler), new WeakReference<Action<object?, TEventArgs>>(invoker)));
            }
        }

        /// <summary>
        /// 移除一个处理函数（与添加时的方法与所属对象相同的那一个）。
        /// </summary>
        public void Remove(Delegate handler)
        {
            lock (_handlers)
            {
                var index = _handlers.FindIndex(x => x.Handler.TryGetTarget(out var existing) && existing.Equals(handler));
                if (index < 0)
                {
                    return;
                }

                _handlers.RemoveAt(index);
                // Delegates are equal when their target and method match; only the first matching
                // entry and its kept pair are removed, so a handler added twice needs two Remove
                // calls.
                if (_keepAlive.TryGetValue(handler.Target ?? this, out var alive) && alive.FindIndex(x => x.Equals(handler)) is var kept and >= 0)
                {
                    alive.RemoveRange(kept, 2);
                }
            }
        }

        /// <summary>
        /// 依次调用仍然存活的处理函数，并清理已失效的。
        /// </summary>
        public void Invoke(object? sender, TEventArgs args)
        {
            var invokers = new List<Action<object?, TEventArgs>>();
            lock (_handlers)
            {
                // Entries are pruned by the invoker's liveness, since the invoker is what gets
                // called.
                _handlers.RemoveAll(x => !x.Invoker.TryGetTarget(out _));
                foreach (var (_, invoker) in _handlers)
                {
                    if (invoker.TryGetTarget(out var target))
                    {
                        invokers.Add(target);
                    }
                }
            }

            // Handlers run outside the lock, so they may call Add or Remove; such changes take
            // effect on the next Invoke, and an exception from one handler stops the remaining
            // ones.
            foreach (var invoker in invokers)
            {
                invoker(sender, args);
            }
        }
    }
}
