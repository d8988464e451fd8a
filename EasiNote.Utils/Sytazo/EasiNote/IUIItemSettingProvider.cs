namespace Sytazo.EasiNote
{
    /// <summary>
    /// 入口的显示设置，程序在启动时登记到容器
    /// </summary>
    public interface IUIItemSettingProvider
    {
        /// <summary>
        /// 按用户的设置更新备课界面的入口
        /// </summary>
        void SyncEditSetting();

        /// <summary>
        /// 按用户的设置更新授课界面的入口
        /// </summary>
        void SyncDisplaySetting();
    }
}
