using System.Threading.Tasks;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Sytazo.EasiNote.CrossProcessResourceDownload
{
    /// <summary>
    /// 下载并安装直播推流服务
    /// </summary>
    public interface ICalnelioLiveDownloadCloudProvider
    {
        Task<ResourceDownloadStatus> GetResourceDownloadStatus();

        /// <summary>
        /// 下载安装包，进度与状态写入 <paramref name="viewModel"/>
        /// </summary>
        Task DownloadAsync(ICalnelioLiveDownloadCloudViewModel viewModel);

        /// <summary>
        /// 安装已下载的安装包
        /// </summary>
        Task InstallAsync();
    }
}
