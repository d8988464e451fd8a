using Sytazo.EasiNote.CrossProcessResourceDownload;
using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// 云课堂推流组件的下载进度
    /// </summary>
    public class CalnelioLiveDownloadViewModel : ResourceDownloadViewModel, ICalnelioLiveDownloadCloudViewModel
    {
    }
}
