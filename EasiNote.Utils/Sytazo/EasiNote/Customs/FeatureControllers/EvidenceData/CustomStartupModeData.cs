namespace Sytazo.EasiNote.Customs.FeatureControllers.EvidenceData
{
    /// <summary>
    /// 命令行 --CustomMode 指定的定制启动模式，由启动模式责任链设置
    /// </summary>
    public static class CustomStartupModeData
    {
        /// <summary>
        /// 当前的定制启动模式；没有时为 ""
        /// </summary>
        public static string CustomStartupMode { get; set; } = string.Empty;

        /// <summary>
        /// 是否是 Bravalio 的三种模式之一（BravalioEditing、BravalioCourseEditing、BravalioDisplay，不区分大小写）
        /// </summary>
        public static bool IsBravalioMode =>
            CustomStartupMode.IsEqualIgnoreCase("BravalioEditing")
            || CustomStartupMode.IsEqualIgnoreCase("BravalioCourseEditing")
            || CustomStartupMode.IsEqualIgnoreCase("BravalioDisplay");
    }
}
