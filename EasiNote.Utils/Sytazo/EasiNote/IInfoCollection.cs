namespace Sytazo.EasiNote
{
    /// <summary>
    /// 数据收集（统计上报），实现在启动时设置到 <see cref="EN.Collection"/>
    /// </summary>
    public interface IInfoCollection
    {
        /// <summary>
        /// 把尚未上报的数据缓存到本地，下次启动时上报
        /// </summary>
        void CacheData();

        /// <summary>
        /// 立即上报一个事件
        /// </summary>
        void ReportEventImmediately(string eventName);
    }
}
