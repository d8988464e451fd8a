/*
 * Keeps a process-wide exiting flag. SetWholeApplicationExiting raises the flag and then fires
 * ReadyShutdown, while ClearWholeApplicationExiting lowers it without raising any event.
 */
using System;

namespace Sytazo.EasiNote.Business.LifeCycle.Cloud
{
    /// <summary>
    /// Cloud 进程的整体流程状态
    /// </summary>
    public static class CloudFlowHelper
    {
        /// <summary>
        /// The field is volatile, so a flag set on one thread is seen by readers on other threads
        /// without a lock.
        /// </summary>
        private static volatile bool _isWholeApplicationExiting;

        /// <summary>
        /// 整个程序是否正在退出；退出时不再处理其它实例发来的指令
        /// </summary>
        public static bool IsCurrentWholeApplicationExiting() => _isWholeApplicationExiting;

        public static void SetWholeApplicationExiting()
        {
            _isWholeApplicationExiting = true;
            // The flag is set before handlers run, so they already see the application as exiting.
            // The event fires again on every call.
            ReadyShutdown?.Invoke(null, EventArgs.Empty);
        }

        /// <summary>
        /// 整个程序开始退出时发生
        /// </summary>
        public static event EventHandler? ReadyShutdown;

        public static void ClearWholeApplicationExiting() => _isWholeApplicationExiting = false;
    }
}
