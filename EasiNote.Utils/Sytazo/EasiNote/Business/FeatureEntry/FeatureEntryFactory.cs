namespace Sytazo.EasiNote.Business.FeatureEntry
{
    /// <summary>
    /// 功能入口的开关
    /// </summary>
    public static class FeatureEntryFactory
    {
        /// <summary>
        /// 是否允许导入（打开）EasiNote 课件文件；版权保护时关闭
        /// </summary>
        public static FeatureEntry ImportCourseware { get; } = new FeatureEntry();
    }

    /// <summary>
    /// 一个功能入口
    /// </summary>
    public class FeatureEntry
    {
        public bool IsEnable { get; set; } = true;
    }
}
