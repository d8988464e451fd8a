namespace Sytazo.EasiNote
{
    /// <summary>
    /// 白板的模式
    /// </summary>
    public enum AppMode
    {
        /// <summary>
        /// 编辑（备课）
        /// </summary>
        Edit,

        /// <summary>
        /// 授课
        /// </summary>
        Display,

        /// <summary>
        /// 授课的控制面板（会议平板的展台模式）
        /// </summary>
        ControlPanel,

        /// <summary>
        /// Shell 进程
        /// </summary>
        Shell,
    }
}
