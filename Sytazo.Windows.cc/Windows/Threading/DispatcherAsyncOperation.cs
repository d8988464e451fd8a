/*
 * Pairs an awaitable with the callback that completes it. Create returns both, and the first
 * report either faults the task with a non-null exception or sets the result. Later reports are
 * ignored.
 */
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Sytazo.Windows.Threading
{
    /// <summary>
    /// 由别处报告完成的可等待操作：<see cref="Create"/> 同时给出报告结果的方法，报告一次之后 await 得到结果或异常
    /// </summary>
    public class DispatcherAsyncOperation<T>
    {
        /// <summary>
        /// Asynchronous continuations keep awaiting code from running inline on whichever thread
        /// calls reportResult.
        /// </summary>
        private readonly TaskCompletionSource<T?> _source = new TaskCompletionSource<T?>(TaskCreationOptions.RunContinuationsAsynchronously);

        /// <summary>
        /// Private, so Create is the only way to get an operation, and each one has its reporter.
        /// </summary>
        private DispatcherAsyncOperation()
        {
        }

        public bool IsCompleted => _source.Task.IsCompleted;

        /// <summary>
        /// 创建操作；<paramref name="reportResult"/> 以（结果, 异常）报告完成，异常不为 null 时操作失败，之后的报告被忽略
        /// </summary>
        public static DispatcherAsyncOperation<T> Create(out Action<T?, Exception?> reportResult)
        {
            var operation = new DispatcherAsyncOperation<T>();
            reportResult = (result, exception) =>
            {
                if (exception != null) operation._source.TrySetException(exception);
                else operation._source.TrySetResult(result);
            };
            return operation;
        }

        public TaskAwaiter<T?> GetAwaiter() => _source.Task.GetAwaiter();
    }
}
