namespace Sytazo.EasiNote.Startup.Core
{
    /// <summary>
    /// 启动任务向之后的任务提供一个值，之后的任务用 <see cref="StartupTask.FetchValue{TTask, TValue}"/> 取得
    /// </summary>
    public interface IStartupValueProvider<out T>
    {
        T ProvideValue();
    }
}
