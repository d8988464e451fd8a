/*
 * Data contract describing one plugin package record: id, version and version notes, the package
 * file's size, key, name and MD5, author, name, description, and client and system version bounds.
 * Members are serialized under camelCase names. The string properties start as empty strings on
 * construction.
 */
using Sytazo.EasiPlugins.Models;
using System.Runtime.Serialization;

namespace Sytazo.EasiPlugins.WebTools.Models
{
    /// <summary>
    /// Each DataMember name sets the serialized key, for example ExtensionId appears as
    /// "extensionId".
    /// </summary>
    [DataContract]
    public class WebToolModel : IVersionalPackage
    {
        [DataMember(Name = "extensionId")]
        public string ExtensionId { get; set; } = "";

        [DataMember(Name = "version")]
        public string Version { get; set; } = "";

        [DataMember(Name = "versionInfo")]
        public string VersionInfo { get; set; } = "";

        /// <summary>
        /// Starts at 0 on construction. It is the only non-string member.
        /// </summary>
        [DataMember(Name = "packageFileSize")]
        public long PackageFileSize { get; set; }

        [DataMember(Name = "author")]
        public string Author { get; set; } = "";

        [DataMember(Name = "name")]
        public string Name { get; set; } = "";

        [DataMember(Name = "description")]
        public string Description { get; set; } = "";

        [DataMember(Name = "packageFileKey")]
        public string PackageFileKey { get; set; } = "";

        [DataMember(Name = "packageFileName")]
        public string PackageFileName { get; set; } = "";

        /// <summary>
        /// Kept as text, and nothing in this type checks its format.
        /// </summary>
        [DataMember(Name = "packageFileMd5")]
        public string PackageFileMd5 { get; set; } = "";

        /// <summary>
        /// The client and system version bounds are plain strings, not Version values, and are
        /// empty until set.
        /// </summary>
        [DataMember(Name = "minClientVersion")]
        public string MinClientVersion { get; set; } = "";

        [DataMember(Name = "maxClientVersion")]
        public string MaxClientVersion { get; set; } = "";

        [DataMember(Name = "minSystemVersion")]
        public string MinSystemVersion { get; set; } = "";
    }
}
