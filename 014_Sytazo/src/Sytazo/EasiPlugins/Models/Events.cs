/*
 * Event names and property keys for reporting plugin version updates and where plugins load, kept
 * as constants so every report uses identical strings.
 */
namespace Sytazo.EasiPlugins.Models;

/// <summary>
/// 用户的一些行为操作。
/// </summary>
public static class Events
{
    public const string UpdatedVersion = "EasiPlugin_Update_Version";

    public const string LoadInCloud = "EasiPlugin_Load_Cloud";

    public const string LoadInShell = "EasiPlugin_Load_Shell";

    /// <summary>
    /// Keys for the values attached to those events.
    /// </summary>
    public static class Properties
    {
        public const string ExtensionId = "extension_id";

        public const string ExtensionName = "extension_name";

        public const string CurrentVersion = "easiplugin_current_version";

        public const string NewVersion = "easiplugin_new_version";

        public const string OldVersion = "easiplugin_old_version";
    }
}
