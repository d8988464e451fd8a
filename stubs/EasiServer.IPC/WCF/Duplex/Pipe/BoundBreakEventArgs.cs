// Stand-in for EasiServer.IPC (not served here): the arguments of Client.BoundBreak.
using System;

namespace EasiServer.IPC.WCF.Duplex.Pipe
{
    /// <summary>
    /// 与服务端的连接断开
    /// </summary>
    public class BoundBreakEventArgs : EventArgs
    {
        public BoundBreakEventArgs(Exception? exception)
        {
            Exception = exception;
        }

        /// <summary>
        /// 断开的原因；对方正常关闭管道时为 null
        /// </summary>
        public Exception? Exception { get; }
    }
}
