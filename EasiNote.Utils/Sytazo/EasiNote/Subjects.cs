namespace Sytazo.EasiNote
{
    /// <summary>
    /// 学科：顶部功能区按当前学科决定学科工具是否默认可见
    /// </summary>
    public enum Subjects
    {
        /// <summary>
        /// 化学
        /// </summary>
        Chemistry,
    }
}
