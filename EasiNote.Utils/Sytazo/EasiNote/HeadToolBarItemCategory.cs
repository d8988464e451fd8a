namespace Sytazo.EasiNote
{
    /// <summary>
    /// 顶部功能区（备课工具栏）的工具分类
    /// </summary>
    public enum HeadToolBarItemCategory
    {
        /// <summary>
        /// 学科工具
        /// </summary>
        Subject,

        /// <summary>
        /// 教学资源
        /// </summary>
        TeachingResource,

        /// <summary>
        /// 网络资源
        /// </summary>
        WebResource,
    }
}
