namespace Sytazo.EasiNote.Customs.FeatureControllers
{
    /// <summary>
    /// 一个工具栏的入口开关
    /// </summary>
    public class ToolBarItemEntryController
    {
        /// <summary>
        /// 是否显示 Web 插件的工具；默认版本显示
        /// </summary>
        public bool IsShowWebTools { get; } = true;

        /// <summary>
        /// 是否可以插入 U 盘快捷登录
        /// </summary>
        public bool IsQuickLinkAvailable { get; } = true;
    }
}
