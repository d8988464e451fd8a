namespace Sytazo.EasiNote.CrossProcessResourceDownload
{
    /// <summary>
    /// Cloud 中FFmpeg 组件的下载进度
    /// </summary>
    public interface IFFmpegDownloadCloudViewModel
    {
    }

    /// <summary>
    /// Cloud 中FFmpeg 组件的下载
    /// </summary>
    public interface IFFmpegDownloadCloudProvider
    {    }
}
