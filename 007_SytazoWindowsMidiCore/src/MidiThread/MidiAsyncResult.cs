namespace Sytazo.Windows.MidiCore.MidiThread
{
    using System;
    using System.Threading;

    /// <summary>
    /// 计时器异步线程返回值
    /// </summary>
    public class MidiAsyncResult : IAsyncResult
    {
        /// <summary>
        /// 异步对象
        /// </summary>
        private object _asyncOwner;

        /// <summary>
        /// 异步对象
        /// </summary>
        public object AsyncOwner
        {
            get { return this._asyncOwner; }
        }

        /// <summary>
        /// 异步操作完成标志
        /// </summary>
        private bool asyncIsCompleted;

        /// <summary>
        /// 异步操作完成标志  true 已经完成  false 正在运行
        /// </summary>
        public bool IsCompleted
        {
            get { return this.asyncIsCompleted; }
        }

        /// <summary>
        /// 异步等待时间
        /// </summary>
        private ManualResetEvent asyncResultSignal = new ManualResetEvent(false);

        /// <summary>
        /// 异步等待时间
        /// </summary>
        public WaitHandle AsyncWaitHandle
        {
            get
            {
                // A ManualResetEvent stays signaled once Set, so waits started after completion
                // return at once.
                return this.asyncResultSignal;
            }
        }

        /// <summary>
        /// 异步操作状态
        /// </summary>
        private object asyncState;

        /// <summary>
        /// 异步操作状态
        /// </summary>
        public object AsyncState
        {
            get
            {
                return this.asyncState;
            }
        }

        /// <summary>
        /// 异步操作是否跨线程
        /// </summary>
        private bool isCompletedSynchronously;

        /// <summary>
        /// 异步操作是否跨线程 true 同一线程 false 跨线程
        /// </summary>
        public bool CompletedSynchronously
        {
            get { return this.isCompletedSynchronously; }
        }

        /// <summary>
        /// 异步操作返回方法
        /// </summary>
        private AsyncCallback asyncCallback;

        /// <summary>
        /// 异步操作线程ID
        /// </summary>
        private int asyncOwnerThreadId;

        /// <summary>
        /// 构造
        /// </summary>
        public MidiAsyncResult(object asyncOwner, AsyncCallback callback, object state)
        {
            // callback and state may be null; a null callback is skipped in Signal.
            this._asyncOwner = asyncOwner;
            this.asyncCallback = callback;
            this.asyncState = state;
        }

        /// <summary>
        /// 标识异步操作以完成并调用异步操作中返回的方法
        /// </summary>
        public void Signal()
        {
            // The completed flag is set before the event is Set, so a woken waiter always sees
            // IsCompleted true.
            this.asyncIsCompleted = true;
            this.isCompletedSynchronously = (this.asyncOwnerThreadId == Thread.CurrentThread.ManagedThreadId);
            this.asyncResultSignal.Set();
            if (this.asyncCallback != null)
            {
                // The callback runs synchronously on the thread calling Signal, after waiters are
                // released. Its exceptions reach that caller, and every call to Signal invokes it
                // again.
                this.asyncCallback(this);
            }
        }
    }
}
