using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// 混合直播组件的下载进度
    /// </summary>
    public class HybridLiveDownloadViewModel : ResourceDownloadViewModel, IHybridLiveDownloadShellViewModel, IHybridLiveDownloadCloudViewModel
    {
    }
}
