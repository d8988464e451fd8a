namespace Sytazo.EasiNote.Business
{
    /// <summary>
    /// 用户设置的保存状态
    /// </summary>
    public static class UserSettingState
    {
        /// <summary>
        /// 是否正在保存用户设置的修改；保存时 Cloud 不处理其它实例发来的指令
        /// </summary>
        public static bool IsSettingUserCache { get; set; }
    }
}
