namespace Sytazo.EasiNote.AppCenterCore.Utils
{
    /// <summary>
    /// Web 工具在各工具栏上的入口键：同一工具在各处的键不同，且都含工具自己的键
    /// </summary>
    public static class WebToolUIItemKeyBuilder
    {
        /// <summary>
        /// 顶部功能区（备课）入口的键
        /// </summary>
        public static string BuildEditingHeadToolBarItemKey(string toolKey) => "WebTool.Editing.HeadToolBar." + toolKey;

        /// <summary>
        /// 授课工具栏入口的键
        /// </summary>
        public static string BuildDisplayToolBarItem(string toolKey) => "WebTool.Display.ToolBar." + toolKey;
    }
}
