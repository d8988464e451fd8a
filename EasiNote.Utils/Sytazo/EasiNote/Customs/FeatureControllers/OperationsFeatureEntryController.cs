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

        /// <summary>
        /// 启动画面是否可以换成运营活动的图片
        /// </summary>
        public bool IsActivityStartupImageAvailable { get; }
    }
}
