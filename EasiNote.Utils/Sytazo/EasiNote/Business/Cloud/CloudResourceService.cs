/*
 * Reads a resource's version and install folder from an ini-style file on every call. The resource
 * counts as installed only when that folder exists.
 */
using System.Globalization;
using System.IO;
using Sytazo.Configurations.Core;

namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 从安装信息文件读取云端资源的安装信息。文件每个资源一节，如
    /// <code>
    /// [CalnelioLiveServer]
    /// Version = 7
    /// Directory = /path/to/the/helper
    /// </code>
    /// </summary>
    public class CloudResourceService : ICloudResource
    {
        public CloudResourceService()
            : this(Path.Combine(EN.Path.ApplicationDataFolder, "CloudResources", "InstallInfo.ini"))
        {
        }

        public CloudResourceService(string installInfoFile)
        {
            InstallInfoFile = installInfoFile;
        }

        /// <summary>
        /// 安装信息文件，每次读取时重新打开，安装程序的修改立即生效
        /// </summary>
        public string InstallInfoFile { get; }

        public void GetInstallInfo(string key, out int version, out string directory, out bool isInstalled)
        {
            var repo = ConfigurationFactory.FromFile(InstallInfoFile);
            // For a key X, the entries X.Directory and X.Version are read. A missing directory
            // becomes "", and Directory.Exists("") is false, so isInstalled is false as well.
            directory = repo.GetValue(key + ".Directory") ?? string.Empty;
            // Invariant integer parse: "7" gives 7, while a missing, empty or non-numeric value
            // such as "7a" gives 0.
            version = int.TryParse(repo.GetValue(key + ".Version"), NumberStyles.Integer, CultureInfo.InvariantCulture, out var value) ? value : 0;
            isInstalled = Directory.Exists(directory);
        }
    }
}
