namespace Sytazo.EasiNote
{
    public static partial class EN
    {
        /// <summary>
        /// 错误与性能数据的收集；收集启动任务设置之前为 null
        /// </summary>
        public static IEsDataCollection? CollectionEs { get; set; }
    }
}
