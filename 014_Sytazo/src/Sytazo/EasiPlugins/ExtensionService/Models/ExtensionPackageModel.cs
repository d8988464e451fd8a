using System.Runtime.Serialization;
using Sytazo.EasiPlugins.Models;

namespace Sytazo.EasiPlugins.ExtensionService.Models
{
    /// <summary>
    /// 插件安装包的模型。
    /// </summary>
    [DataContract]
    public class ExtensionPackageModel : IVersionalPackage
    {
        /// <summary>
        /// 插件安装包的文件大小。
        /// </summary>
        [DataMember(Name = "packageFileSize")]
        public long PackageFileSize { get; set; }
        /// <summary>
        /// 插件安装包的 ID 号。
        /// </summary>
        [DataMember(Name = "extensionId")]
        public string? ExtensionId { get; set; } = "";
        /// <summary>
        /// 插件安装包的版本号。
        /// </summary>
        [DataMember(Name = "version")]
        public string? Version { get; set; } = "";
        /// <summary>
        /// 插件安装包的发行版本的版本信息。
        /// </summary>
        [DataMember(Name = "versionInfo")]
        public string? VersionInfo { get; set; } = "";
        /// <summary>
        /// 插件安装包的作者名。
        /// </summary>
        [DataMember(Name = "author")]
        public string? Author { get; set; } = "";
        /// <summary>
        /// 插件安装包的名称。
        /// </summary>
        [DataMember(Name = "name")]
        public string? Name { get; set; } = "";
        /// <summary>
        /// 插件安装包的描述信息。
        /// </summary>
        [DataMember(Name = "description")]
        public string? Description { get; set; } = "";
        /// <summary>
        /// 插件安装包文件在服务器上的唯一 Key。
        /// </summary>
        [DataMember(Name = "packageFileKey")]
        public string? PackageFileKey { get; set; } = "";
        /// <summary>
        /// 插件安装包文件在服务器上的文件名。
        /// </summary>
        [DataMember(Name = "packageFileName")]
        public string? PackageFileName { get; set; } = "";
        /// <summary>
        /// 插件安装包文件在服务器上的 MD5。
        /// </summary>
        [DataMember(Name = "packageFileMd5")]
        public string? PackageFileMd5 { get; set; } = "";
        /// <summary>
        /// 插件安装包所需的最小客户端版本。
        /// </summary>
        [DataMember(Name = "minClientVersion")]
        public string? MinClientVersion { get; set; } = "";
        /// <summary>
        /// 插件安装包所需的最大客户端版本。
        /// </summary>
        [DataMember(Name = "maxClientVersion")]
        public string? MaxClientVersion { get; set; } = "";

        /// <summary>
        /// 插件安装包所需的最小系统版本。
        /// </summary>
        [DataMember(Name = "minSystemVersion")]
        public string? MinSystemVersion { get; set; } = "";
    }
}
