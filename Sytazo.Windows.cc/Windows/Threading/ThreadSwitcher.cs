using System.Windows.Threading;

namespace Sytazo.Windows.Threading
{
    /// <summary>
    /// 用 await 切换线程
    /// </summary>
    public static class ThreadSwitcher
    {
        /// <summary>
        /// await 之后的代码在 <paramref name="dispatcher"/> 的线程上运行
        /// </summary>
        public static DispatcherThreadSwitcher ResumeForegroundAsync(Dispatcher dispatcher) => new DispatcherThreadSwitcher(dispatcher);
    }
}
