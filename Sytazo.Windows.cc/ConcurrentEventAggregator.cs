namespace Sytazo
{
    /// <summary>
    /// 线程安全的事件聚合（模块之间以事件通讯），启动时登记到容器
    /// </summary>
    public class ConcurrentEventAggregator
    {
    }
}
