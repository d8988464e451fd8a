using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// FFmpeg 组件的下载进度
    /// </summary>
    public class FFmpegDownloadViewModel : ResourceDownloadViewModel, IFFmpegDownloadCloudViewModel
    {
    }
}
