using System;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace Sytazo.Windows.Threading
{
    /// <summary>
    /// 延迟执行的任务
    /// </summary>
    public static class DispatcherTask
    {
        /// <summary>
        /// 等待 <paramref name="millisecondsDelay"/> 毫秒后执行 <paramref name="action"/>；
        /// <paramref name="onDispatcher"/> 为 true 时在调用线程的 Dispatcher 上执行，否则在线程池上执行
        /// </summary>
        public static void Run(int millisecondsDelay, Action action, bool onDispatcher)
        {
            if (action == null) throw new ArgumentNullException(nameof(action));
            var dispatcher = Dispatcher.CurrentDispatcher;
            Task.Delay(millisecondsDelay).ContinueWith(_ =>
            {
                if (onDispatcher) dispatcher.InvokeAsync(action);
                else action();
            });
        }
    }
}
