using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// 屏幕感知组件的下载进度
    /// </summary>
    public class EasiScreenPerceptionDownloadViewModel : ResourceDownloadViewModel, IEasiScreenPerceptionDownloadShellViewModel, IEasiScreenPerceptionDownloadCloudViewModel
    {
    }
}
