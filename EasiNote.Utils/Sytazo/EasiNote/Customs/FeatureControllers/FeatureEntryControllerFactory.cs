namespace Sytazo.EasiNote.Customs.FeatureControllers
{
    /// <summary>
    /// 按当前定制版本提供各功能入口的开关
    /// </summary>
    public static class FeatureEntryControllerFactory
    {
        /// <summary>
        /// 运营相关功能的开关
        /// </summary>
        public static OperationsFeatureEntryController OperationsFeatureEntryController { get; } = new OperationsFeatureEntryController();
    }
}
