using System;
using Sytazo.Configurations;

namespace Sytazo.EasiPlugins.ExtensionService.Models
{
    /// <summary>
    /// 插件配置文件。
    /// </summary>
    public class Extension : Configuration
    {
        /// <summary>
        /// 初始化 <see cref="Extension"/> 类的新实例。
        /// </summary>
        public Extension()
            : base("")
        {
        }

        /// <summary>
        /// 插件的 ID。
        /// </summary>
        public new ConfigurationString? Id
        {
            // The new modifier hides the base member, so code that holds a Configuration reference
            // reaches the base Id, not this one.
            get => GetString(nameof(Id));
            set => SetValue(value, nameof(Id));
        }

        /// <summary>
        /// 希沃白板插件的作者。
        /// </summary>
        public string? Author
        {
            get => GetString(nameof(Author));
            set => SetValue(value, nameof(Author));
        }

        /// <summary>
        /// 希沃白板插件的名称。
        /// </summary>
        public string? Name
        {
            get => GetString(nameof(Name));
            set => SetValue(value, nameof(Name));
        }

        /// <summary>
        /// 希沃白板插件的描述。
        /// </summary>
        public string? Description
        {
            get => GetString(nameof(Description));
            set => SetValue(value, nameof(Description));
        }

        /// <summary>
        /// 插件的更新版本号。
        /// </summary>
        public Version? Version
        {
            // A missing or unparsable value reads as 1.0.0, so this getter never returns null.
            get => Version.TryParse(GetString(nameof(Version)), out var value) ? value : new Version("1.0.0");
            set => SetValue(value?.ToString(3) ?? "1.0.0", nameof(Version));
        }

        /// <summary>
        /// 插件的打包版本号。
        /// </summary>
        public Version? RawVersion
        {
            get => GetString(nameof(Version)) is { } value && Version.TryParse(value, out var version) ? version : null;
            // The same three-part rule as Version applies here, on the key the getter reads.
            set => SetValue(value?.ToString(3) ?? "1.0.0", nameof(Version));
        }

        /// <summary>
        /// 相对于当前匹配配置文件的启动程序的相对路径。
        /// </summary>
        /// <remarks> 允许传入文件夹（基于文件夹加载）或者文件包位置（对此需要在配置文件内指定打包出的 zip 包是什么内容）。 </remarks>
        public string? EntryPoint
        {
            get => GetString(nameof(EntryPoint));
            set => SetValue(value, nameof(EntryPoint));
        }

        /// <summary>
        /// 相对于插件文件夹的安装后触发文件。
        /// </summary>
        public string? AfterInstall
        {
            get => GetString(nameof(AfterInstall));
            set => SetValue(value, nameof(AfterInstall));
        }
    }
}
