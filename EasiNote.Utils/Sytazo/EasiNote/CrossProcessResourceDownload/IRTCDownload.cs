namespace Sytazo.EasiNote.CrossProcessResourceDownload
{
    /// <summary>
    /// Shell 中实时音视频组件的下载进度
    /// </summary>
    public interface IRTCDownloadShellViewModel
    {
    }

    /// <summary>
    /// Shell 中实时音视频组件的下载
    /// </summary>
    public interface IRTCDownloadShellProvider
    {    }

    /// <summary>
    /// Cloud 中实时音视频组件的下载进度
    /// </summary>
    public interface IRTCDownloadCloudViewModel
    {
    }

    /// <summary>
    /// Cloud 中实时音视频组件的下载
    /// </summary>
    public interface IRTCDownloadCloudProvider
    {    }
}
