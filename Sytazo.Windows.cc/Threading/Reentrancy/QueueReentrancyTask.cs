using System;
using System.Threading.Tasks;

namespace Sytazo.Threading.Reentrancy
{
    /// <summary>
    /// 重入时排队：每次调用等前一次调用完成（无论成败）之后才执行，按调用的顺序
    /// </summary>
    public class QueueReentrancyTask<TParameter, TReturn>
    {
        private readonly Func<TParameter, Task<TReturn>> _task;
        private readonly object _locker = new object();
        private Task _last = Task.CompletedTask;

        public QueueReentrancyTask(Func<TParameter, Task<TReturn>> task)
        {
            _task = task ?? throw new ArgumentNullException(nameof(task));
        }

        public Task<TReturn> InvokeAsync(TParameter parameter)
        {
            lock (_locker)
            {
                var task = RunAfterAsync(_last, parameter);
                _last = task;
                return task;
            }
        }

        private async Task<TReturn> RunAfterAsync(Task previous, TParameter parameter)
        {
            try
            {
                await previous.ConfigureAwait(false);
            }
            catch
            {
                // A failed call is reported to its own caller; the queue goes on.
            }

            return await _task(parameter).ConfigureAwait(false);
        }
    }
}
