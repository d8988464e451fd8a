namespace Sytazo.EasiNote.Utils
{
    /// <summary>
    /// 任务的扩展方法
    /// </summary>
    public static class TaskExtensions
    {
        /// <summary>
        /// 等待任务，超过 <paramref name="timeout"/> 仍未完成时抛出 <see cref="TimeoutException"/>
        /// </summary>
        public static Task<T> TimeoutAfter<T>(this Task<T> task, TimeSpan timeout) => task.WaitAsync(timeout);

        public static Task TimeoutAfter(this Task task, TimeSpan timeout) => task.WaitAsync(timeout);
    }
}
