using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// 实时音视频组件的下载进度
    /// </summary>
    public class RTCDownloadViewModel : ResourceDownloadViewModel, IRTCDownloadShellViewModel, IRTCDownloadCloudViewModel
    {
    }
}
