using Sytazo.EasiNote.CrossProcessResourceDownload.Base;

namespace Sytazo.EasiNote.Business.CrossProcessResourceDownload
{
    /// <summary>
    /// Chrome 内核的下载进度
    /// </summary>
    public class ChromeCefCoreDownloadViewModel : ResourceDownloadViewModel
    {
    }
}
