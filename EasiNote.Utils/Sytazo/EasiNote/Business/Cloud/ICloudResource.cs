namespace Sytazo.EasiNote.Business.Cloud
{
    /// <summary>
    /// 云端资源的安装信息
    /// </summary>
    public interface ICloudResource
    {
        /// <summary>
        /// 获取资源的安装信息；没有安装信息时版本为 0、目录为 ""
        /// </summary>
        /// <param name="key">资源，见 <see cref="OnlineResourceKey"/></param>
        /// <param name="version">安装的版本</param>
        /// <param name="directory">安装目录</param>
        /// <param name="isInstalled">安装目录是否存在</param>
        void GetInstallInfo(string key, out int version, out string directory, out bool isInstalled);
    }
}
