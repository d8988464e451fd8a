/*
 * Carries the parsed command line Options through every startup handler. It also gives handlers a
 * ready "continue" result and a way to switch back to the WPF application dispatcher thread.
 */
using System.Threading.Tasks;
using System.Windows;
using Sytazo.EasiNote.Utils;
using Sytazo.Windows.Threading;

namespace Sytazo.EasiNote.StartupMode
{
    /// <summary>
    /// 对应一个 CommandLine 的所有配置信息
    /// </summary>
    internal class StartupModeContext
    {
        /// <summary>
        /// 当前的配置信息
        /// </summary>
        public Options Options { get; }

        /// <summary>
        /// 默认的返回类型
        /// </summary>
        public static Task<bool> Continue => Task.FromResult(true);

        public StartupModeContext(Options options)
        {
            Options = options;
        }

        /// <summary>
        /// 让将要执行的代码回到主线程
        /// </summary>
        /// <returns></returns>
        public DispatcherThreadSwitcher ResumeForegroundAsync()
        {
            // Handlers need this because the chain awaits with ConfigureAwait(false), so a handler
            // may start on a thread-pool thread rather than on the UI thread.
            return ThreadSwitcher.ResumeForegroundAsync(Application.Current.Dispatcher);
        }
    }
}
