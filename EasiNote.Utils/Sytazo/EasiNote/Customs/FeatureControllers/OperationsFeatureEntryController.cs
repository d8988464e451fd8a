namespace Sytazo.EasiNote.Customs.FeatureControllers
{
    /// <summary>
    /// 运营相关功能的开关
    /// </summary>
    public class OperationsFeatureEntryController
    {
        /// <summary>
        /// 卸载界面是否使用英文；默认版本使用中文
        /// </summary>
        public bool IsEnglishUninstallView { get; }
    }
}
