namespace Sytazo.EasiNote.AppCenterCore.ManagedTools.Local
{
    /// <summary>
    /// 本机管理的插件工具
    /// </summary>
    public static class LocalManagedToolFactory
    {
        /// <summary>
        /// 键为 <paramref name="pluginKey"/> 的插件工具在本机是否可用；不受本机管理时为 null。
        /// 本机管理的列表随应用中心的服务器下发，此仓库中没有：总是 null
        /// </summary>
        public static bool? GetAvailableByPluginKey(string pluginKey) => null;
    }
}
