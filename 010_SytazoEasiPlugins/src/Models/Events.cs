namespace Sytazo.EasiPlugins.Models;

/// <summary>
///     云桌面插件框架收集字段
/// </summary>
public static class Events
{
    /// <summary>
    ///     更新版本
    /// </summary>
    public const string UpdatedVersion = "EasiPlugin_Update_Version";

    /// <summary>
    ///     云端加载
    /// </summary>
    public const string LoadInCloud = "EasiPlugin_Load_Cloud";

    /// <summary>
    ///     客户端加载
    /// </summary>
    public const string LoadInShell = "EasiPlugin_Load_Shell";

    /// <summary>
    ///     事件字段
    /// </summary>
    public static class Properties
    {
        /// <summary>
        ///     插件Id
        /// </summary>
        public const string ExtensionId = "extension_id";

        /// <summary>
        ///     插件名称
        /// </summary>
        public const string ExtensionName = "extension_name";

        /// <summary>
        ///     当前插件版本
        /// </summary>
        public const string CurrentVersion = "easiplugin_current_version";

        /// <summary>
        ///     新的插件版本
        /// </summary>
        public const string NewVersion = "easiplugin_new_version";

        /// <summary>
        ///     以前的插件版本
        /// </summary>
        public const string OldVersion = "easiplugin_old_version";
    }
}
