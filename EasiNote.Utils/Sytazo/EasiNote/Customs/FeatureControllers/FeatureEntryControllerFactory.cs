namespace Sytazo.EasiNote.Customs.FeatureControllers
{
    /// <summary>
    /// 按当前定制版本提供各功能入口的开关
    /// </summary>
    public static partial class FeatureEntryControllerFactory
    {
        /// <summary>
        /// 运营相关功能的开关
        /// </summary>
        public static OperationsFeatureEntryController OperationsFeatureEntryController { get; } = new OperationsFeatureEntryController();

        /// <summary>
        /// 顶部功能区（备课工具栏）入口的开关
        /// </summary>
        public static ToolBarItemEntryController HeadToolBarItemEntryController { get; } = new ToolBarItemEntryController();

        /// <summary>
        /// 授课工具栏入口的开关
        /// </summary>
        public static ToolBarItemEntryController DisplayToolBarItemEntryController { get; } = new ToolBarItemEntryController();
    }
}
