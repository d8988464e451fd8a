namespace Sytazo.EasiNote.CrossProcessResourceDownload
{
    /// <summary>
    /// Shell 中屏幕感知组件的下载进度
    /// </summary>
    public interface IEasiScreenPerceptionDownloadShellViewModel
    {
    }

    /// <summary>
    /// Shell 中屏幕感知组件的下载
    /// </summary>
    public interface IEasiScreenPerceptionDownloadShellProvider
    {    }

    /// <summary>
    /// Cloud 中屏幕感知组件的下载进度
    /// </summary>
    public interface IEasiScreenPerceptionDownloadCloudViewModel
    {
    }

    /// <summary>
    /// Cloud 中屏幕感知组件的下载
    /// </summary>
    public interface IEasiScreenPerceptionDownloadCloudProvider
    {    }
}
