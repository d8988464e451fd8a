/*
 * Awaiting it continues on the dispatcher's thread. IsCompleted is true when CheckAccess passes,
 * so await goes on synchronously. Otherwise OnCompleted posts the continuation with InvokeAsync.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows.Threading;

namespace Sytazo.Windows.Threading
{
    /// <summary>
    /// 切换到调度器线程的可等待对象；已在该线程上时不切换
    /// </summary>
    public readonly struct DispatcherThreadSwitcher : INotifyCompletion
    {
        private readonly Dispatcher _dispatcher;

        internal DispatcherThreadSwitcher(Dispatcher dispatcher)
        {
            _dispatcher = dispatcher;
        }

        public DispatcherThreadSwitcher GetAwaiter() => this;

        public bool IsCompleted => _dispatcher.CheckAccess();

        public void OnCompleted(Action continuation) => _dispatcher.InvokeAsync(continuation);

        public void GetResult()
        {
        }
    }
}
