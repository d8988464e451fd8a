/*
 * Exposes a Shell shutdown event backed by Application.Exit. It also provides a helper that logs a
 * reason and then shuts the application down on its dispatcher thread.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Sytazo.IO;

namespace Sytazo.EasiNote.Business.LifeCycle.Shell
{
    /// <summary>
    /// Shell 进程的整体流程
    /// </summary>
    public static class ShellFlowHelper
    {
        private static EventHandler? _readyShutdown;
        private static int _isExitHooked;

        /// <summary>
        /// Shell 退出（Application.Exit）时发生
        /// </summary>
        public static event EventHandler? ReadyShutdown
        {
            add
            {
                // Interlocked.Exchange hooks Application.Exit only once, however many handlers
                // subscribe and from whatever threads. Application.Current is read only on that
                // first subscription.
                if (Interlocked.Exchange(ref _isExitHooked, 1) == 0)
                {
                    Application.Current.Exit += (_, _) => _readyShutdown?.Invoke(null, EventArgs.Empty);
                }

                _readyShutdown += value;
            }
            // Removing handlers never unhooks Exit. Once every handler is removed, the Exit lambda
            // simply finds a null delegate.
            remove => _readyShutdown -= value;
        }

        /// <summary>
        /// 没有打开任何课件的 Shell 退出，记录退出的原因
        /// </summary>
        public static Task ExitWithHandlerEmptyShell(string reason)
        {
            Log.Info($"[ShellFlowHelper] {reason}");
            // Shutdown is sent to the dispatcher, and the returned task completes once Shutdown
            // has run there.
            return Application.Current.Dispatcher.InvokeAsync(() => Application.Current.Shutdown()).Task;
        }
    }
}
