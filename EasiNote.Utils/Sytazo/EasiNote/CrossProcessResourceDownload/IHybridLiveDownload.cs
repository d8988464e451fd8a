namespace Sytazo.EasiNote.CrossProcessResourceDownload
{
    /// <summary>
    /// Shell 中混合直播组件的下载进度
    /// </summary>
    public interface IHybridLiveDownloadShellViewModel
    {
    }

    /// <summary>
    /// Shell 中混合直播组件的下载
    /// </summary>
    public interface IHybridLiveDownloadShellProvider
    {    }

    /// <summary>
    /// Cloud 中混合直播组件的下载进度
    /// </summary>
    public interface IHybridLiveDownloadCloudViewModel
    {
    }

    /// <summary>
    /// Cloud 中混合直播组件的下载
    /// </summary>
    public interface IHybridLiveDownloadCloudProvider
    {    }
}
