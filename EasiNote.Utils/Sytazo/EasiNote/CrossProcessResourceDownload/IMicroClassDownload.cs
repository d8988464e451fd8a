using System.Threading.Tasks;

namespace Sytazo.EasiNote.CrossProcessResourceDownload
{
    /// <summary>
    /// Shell 中微课组件的下载进度
    /// </summary>
    public interface IMicroClassDownloadShellViewModel
    {
    }

    /// <summary>
    /// Shell 中微课组件的下载
    /// </summary>
    public interface IMicroClassDownloadShellProvider
    {    }

    /// <summary>
    /// Cloud 中微课组件的下载进度
    /// </summary>
    public interface IMicroClassDownloadCloudViewModel
    {
    }

    /// <summary>
    /// Cloud 中微课组件的下载
    /// </summary>
    public interface IMicroClassDownloadCloudProvider
    {
        Task DownloadAsync(IMicroClassDownloadCloudViewModel viewModel);
    }
}
