/*
 * Maps a plugin package's manifest values to typed properties: id, author, name, description,
 * version, web kernel mode and the preinstalled flag. Each property is stored under its own name.
 * The version and flag getters turn missing or unparsable text into defaults.
 */
namespace Sytazo.EasiPlugins.WebTools.Models
{
    /// <summary>
    /// 用于描述插件的数据模型。
    /// </summary>
    /// <remarks>
    /// 该类映射 <c>manifest.ini</c> 文件。
    /// </remarks>
    public class WebTool : Configurations.Configuration
    {
        public WebTool() : base(string.Empty)
        {
        }

        /// <summary>
        /// 插件包的唯一 ID。
        /// </summary>
        public string Id
        {
            get => GetString(nameof(Id));
            set => SetValue(value, nameof(Id));
        }

        /// <summary>
        /// 插件的作者，会显示在插件市场上。
        /// </summary>
        public string Author
        {
            get => GetString(nameof(Author));
            set => SetValue(value, nameof(Author));
        }

        /// <summary>
        /// 插件的名称，会显示在插件市场、账户中心上，同时会被组件记录为插件的标识，用于插件升级、区分。
        /// </summary>
        public string Name
        {
            get => GetString(nameof(Name));
            set => SetValue(value, nameof(Name));
        }

        /// <summary>
        /// 描述，会显示在插件市场上。
        /// </summary>
        public string Description
        {
            get => GetString(nameof(Description));
            set => SetValue(value, nameof(Description));
        }

        public Version Version
        {
            // Missing or unparsable text, including a single number such as "1", which
            // Version.TryParse rejects, gives 0.0.0.0.
            get => Version.TryParse(GetString(nameof(Version)), out Version result) ? result : new Version(0, 0, 0, 0);
            set => SetValue(value?.ToString(3) ?? "0.0.0", nameof(Version));
        }

        /// <summary>
        /// 打开网址的内核模式。
        /// </summary>
        public string WebKernal
        {
            // Read-only, and returns an empty string when unset.
            get => GetString(nameof(WebKernal)) ?? "";
        }

        /// <summary>
        /// 系统是否预装
        /// </summary>
        public bool Preinstalled
        {
            get => GetBoolean(nameof(Preinstalled)) ?? false;
            // True is written as "True", and false is written as an empty string rather than
            // "False". The getter falls back to false when GetBoolean yields null.
            set => SetValue(value?"True":"", nameof(Preinstalled));
        }
    }
}
