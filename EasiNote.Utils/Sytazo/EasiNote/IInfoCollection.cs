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
        /// 上报一个事件
        /// </summary>
        void ReportEvent(string eventKey);

        /// <summary>
        /// 上报一个事件及其属性
        /// </summary>
        void ReportEvent(string eventKey, IDictionary<string, object> properties);

        /// <summary>
        /// 上报一个事件及其标签（如所点击工具的键）
        /// </summary>
        void ReportEvent(string eventKey, string label) => ReportEvent(eventKey, new Dictionary<string, object> { ["label"] = label });

        /// <summary>
        /// 提交用户反馈（联系方式、内容、图片文件），完成后以是否成功回调
        /// </summary>
        void FeedBack(string contact, string content, IEnumerable<string> imagePaths, Action<bool> callback);

        /// <summary>
        /// 立即上报一个事件
        /// </summary>
        void ReportEventImmediately(string eventName);
    }
}
